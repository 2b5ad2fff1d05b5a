/*
 * Contract for triggers configured from an XmlNode, tested with Verify and run with Execute on
 * elapsed seconds, bound to a BaseScene and given its scene notifications.
 */
using System.Xml;

public interface ITrigger
{
    bool IsFinish { get; }
    int PrototypeID { get; set; }
    object[] TriggerParams { get; }
    void Load(XmlNode date);
    bool Verify(float ElapsedSeconds);
    void Execute(float ElapsedSeconds);
    void Destroy();
    void Cancel();
    /// <summary>
    /// Has the same signature as SceneNotifyHandler, so this method can be subscribed to that
    /// delegate directly.
    /// </summary>
    void HandleSceneNotify(BaseScene scene, EnumSceneNotifyType type, object content);
    void ChangeScene(BaseScene scene);
    event TriggeredHandler triggeredHandler;
    int ID { get; set; }
    void SetTriggerParam(params object[] triggerParams);
    BaseScene scene { get; set; }
}
