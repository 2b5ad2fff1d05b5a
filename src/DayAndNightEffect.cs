/*
 * Drives a scene's day–night cycle: a sun and then a moon travel one iTween path, the realtime
 * light rotates between beginRotation and endRotation, and ambient clips play at random. Phase
 * transitions (morning, afternoon, night) are started from outside, for example by the
 * ChangeDayTime trigger. They store begin and end values for fog, lights, character materials and
 * two DayAndNightSceneData blocks. Each frame, progress is read from how far the sun has moved
 * along x from the phase's start point and blends all of these. Init must precede Play, and Save
 * and Reset are tied to disable and enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 改变画面贴图对象
/// </summary>
[System.Serializable]
public class DayAndNightTexture
{
    /// <summary>
    /// One texture triple, indexed by change state in DayAndNightSceneData.Change; each entry needs
    /// three textures.
    /// </summary>
    public Texture[] textures;
}

/// <summary>
/// 瞬间特效组
/// </summary>
[System.Serializable]
public class SmallEffectGroup
{
    /// <summary>
    /// Objects switched on only while the matching phase transition is current.
    /// </summary>
    public GameObject[] smallEffects;
}

/// <summary>
/// 日夜场景更换管理类
/// </summary>
[System.Serializable]
public class DayAndNightSceneData
{
    public GameObject sceneRoot; //场景根节点
    public DayAndNightMaterialChangeType changeType; //改变类型
    [SerializeField]
    public DayAndNightTexture[] allTextures;//所有改变的贴图列表
    //颜色
    public Color morningColor;
    public Color afternoonColor;
    public Color nightColor;
    //场景所有材质
    private List<Material> sharedMaterialList = new List<Material>();
    //开始和结束颜色
    private Color beginColor;
    private Color endColor;
    //保存颜色
    private Color saveColor;
    /// <summary>
    /// 保存材质状态
    /// </summary>
    public void Save() {
        // Texture mode needs no saving. In color mode only the first material's color is stored,
        // and Reset writes that one color to every material.
        if (changeType == DayAndNightMaterialChangeType.ChangeMainTexture) {
            return;
        }
        if (sharedMaterialList.Count > 0 && sharedMaterialList[0] != null) {
            saveColor = sharedMaterialList[0].color;
        }
    }
    /// <summary>
    /// 重置材质状态
    /// </summary>
    public void Reset() {
        if (changeType == DayAndNightMaterialChangeType.ChangeMainTexture) {
            return;
        }
        for (int i = 0; i < sharedMaterialList.Count; i++) {
            sharedMaterialList[i].color = saveColor;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        if (sceneRoot == null) {
            return;
        }
        Renderer[] renderers = sceneRoot.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++) {
            for (int j = 0; j < renderers[i].sharedMaterials.Length; j++) {
                // Materials shared by several renderers are collected once, so each pass changes
                // each material only once.
                if (!sharedMaterialList.Contains(renderers[i].sharedMaterials[j])) {
                    sharedMaterialList.Add(renderers[i].sharedMaterials[j]);
                }
            }
        }
        // Prepares state 1, which in texture mode expects materials to show textures[0] at this
        // point.
        Change(1);
    }
    /// <summary>
    /// 改变状态
    /// </summary>
    public void Change(int changeState) {
        if (changeType == DayAndNightMaterialChangeType.ChangeMainTexture) {
            for (int i = 0; i < sharedMaterialList.Count; i++) {
                for (int j = 0; j < allTextures.Length; j++) {
                    // A material is updated only if its main texture matches the texture of the
                    // previous state, (changeState + 2) % 3, so calls must follow the cycle 1, 2,
                    // 0, 1. For example, changeState 0 looks for textures[2], then sets the main
                    // texture to textures[0] and the blend target to textures[1]. A call out of
                    // that order finds no match and leaves the material unchanged.
                    if (allTextures[j].textures[(changeState + 2) % 3].name == sharedMaterialList[i].mainTexture.name) {

                        sharedMaterialList[i].SetTexture("_MainTex", allTextures[j].textures[changeState]);
                        sharedMaterialList[i].SetTexture("_LerpToTex", allTextures[j].textures[(changeState + 1) % 3]);
                        sharedMaterialList[i].SetFloat("_LerpValue", 0);

                    }
                }
            }
        } else {
            // Color mode: 0 blends morning to afternoon, 1 afternoon to night, 2 night to morning;
            // any other value keeps the previous pair.
            if (changeState == 0) {
                endColor = afternoonColor;
                beginColor = morningColor;
            } else if (changeState == 1) {
                endColor = nightColor;
                beginColor = afternoonColor;
            } else if (changeState == 2) {
                endColor = morningColor;
                beginColor = nightColor;
            }
        }
    }

    public void Update(float percent) {
        if (changeType == DayAndNightMaterialChangeType.ChangeMainTexture) {
            for (int i = 0; i < sharedMaterialList.Count; i++) {
                sharedMaterialList[i].SetFloat("_LerpValue", Mathf.Clamp(percent, 0, 1));
            }
        } else {
            //计算出没有A值之前的颜色
            Color tmpBeginC = new Color(beginColor.r, beginColor.g, beginColor.b);
            Color tmpEndC = new Color(endColor.r, endColor.g, endColor.b);
            for (int i = 0; i < sharedMaterialList.Count; i++) {
                //保存原始材质A值
                Color tmpSrcC = sharedMaterialList[i].color;
                tmpBeginC.a = tmpSrcC.a;
                tmpSrcC = sharedMaterialList[i].color;
                tmpEndC.a = tmpSrcC.a;
                sharedMaterialList[i].color = Color.Lerp(tmpBeginC, tmpEndC, Mathf.Clamp(percent, 0, 1));
            }
        }
    }
}
public class DayAndNightEffect : MonoBehaviour {


    /// <summary>
    /// The moon reuses the sun's path in EndDay, but Update measures progress only from the sun's
    /// position.
    /// </summary>
    public GameObject sun;
    public GameObject moon;

    //太阳初始路径
    public GameObject morningPoint;

    //太阳早上结束路径
    public GameObject morningEndPoint;

    //太阳下午路径
    public GameObject afternoonPoint;

    //太阳下午结束路径
    public GameObject afternoonEndPoint;

    //太阳晚上路径
    public GameObject nightPoint;

    //太阳晚上结束路径
    public GameObject nightEndPoint;

    //移动路径动画的名字
    public string movePathName;

    //太阳的移动路径
    private Vector3[] sunMovePath;

    //早上雾的颜色
    public Color morningFogColor;

    //下午雾的颜色
    public Color afternoonFogColor;

    //晚上雾的颜色
    public Color nightFogColor;

    //开始雾的颜色
    private Color beginFogColor;

    //结束雾的颜色
    private Color endFogColor;

    //角色点
    public GameObject charactorPoint;

    //早上角色的颜色
    public Color morningCharactorColor;

    //下午角色的颜色
    public Color afternoonCharactorColor;

    //晚上角色的颜色
    public Color nightCharactorColor;

    //开始角色的颜色
    private Color beginCharactorColor;

    //结束角色的颜色
    private Color endCharactorColor;

    /// <summary>
    /// Play sets this from charactorPoint's children and ClearCharactorRenderData nulls it; while
    /// it is null, Update, Save and Reset skip character colors.
    /// </summary>
    private Renderer[] charactorRenderers;


    //早上小特效组
    [SerializeField]
    public SmallEffectGroup morningSmallEffectGroup;

    //下午小特效组
    [SerializeField]
    public SmallEffectGroup afternoonSmallEffectGroup;

    //晚上小特效组
    [SerializeField]
    public SmallEffectGroup nightSmallEffectGroup;

    //日夜晚切换特效组
    public GameObject[] dayNightEffectGroup;

    //后景切换管理类
    [SerializeField]
    private DayAndNightSceneData mainSceneData;

    //天空背景切换管理类
    [SerializeField]
    private DayAndNightSceneData skyData;

    //实时灯光早上的颜色
    public Color morningRealtimeLightColor;

    //实时灯光下午的颜色
    public Color afternoonRealtimeLightColor;

    //实时灯光晚上的颜色
    public Color nightRealtimeLightColor;

    //开始场景实时灯光的颜色
    private Color beginRealtimeLightColor;

    //结束场景实时灯光的颜色
    private Color endRealtimeLightColor;

    //开始的角度
    public Vector3 beginRotation;

    //结束的角度
    public Vector3 endRotation;

    //实时灯光
    public Light realtimeLight;

    //早上火灯光的强度
    public float morningFirePointIntensity;

    //下午火灯光的强度
    public float afternoonFirePointIntensity;

    //晚上火灯光的强度
    public float nightFirePointIntensity;

    //开始的火灯光的强度
    private float beginFirePointLightIntensity;

    //结束的火灯光的强度
    private float endFirePointLightIntensity;
    //火灯光
    public Light firePointLight;

    //是否保存当前的所有状态
    public bool isSave;

    //保存雾颜色
    private Color saveFogColor;

    //保存灯光的颜色
    private Color saveRealtimeLightColor;

    //保存灯光的角度
    private Vector3 saveRotation;

    //是否已经保存过了
    private bool hasSave;

    //角色的颜色，只取第一个
    private Color charactorColor;


    //黑夜播放的音效
    public int[] nightAudioIDs;

    //白天播放的音效
    public int[] dayAudioIDs;

    //日夜自动切换
    public bool isAutoChange;


    //本次切换的多少
    private float xLenght;

    //日夜变换特效列表
    private List<DayNightEffectBase> dayNightEffectBaseList = new List<DayNightEffectBase>();

    //播放时间单位
    private float audioRandomTime = 5;

    //白天特效播放时间
    public float dayTime = 10;

    //晚上特效播放时间
    public float nightTime = 10;

    public bool IsNight() {
        // currentState starts at 0, so this reports night until BeginDay or ToMorning runs.
        return currentState == 0;
    }

    //当前是晚上还是白天，1-白天，0-黑夜
    private int currentState = new int();

    //当前是切换到早上，下午还是晚上,-1待机状态，0-早上，1-下午，2-晚上
    private int currentChangeState = -1;

    void Start() {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        //移动路径
        sunMovePath = iTweenPath.GetPath(movePathName);
        //场景管理初始化
        mainSceneData.Init();
        // Both scene blocks gather their materials and prepare change state 1 here.
        skyData.Init();
        //太阳月亮失活
        sun.SetActive(false);
        moon.SetActive(false);
        // The list is filled in dayNightEffectGroup order, and Play, BeginDay and EndDay index it
        // by that order, so Init must run before them.
        for (int i = 0; i < dayNightEffectGroup.Length; i++) {
            dayNightEffectBaseList.Add(dayNightEffectGroup[i].GetComponent<DayNightEffectBase>());
        }
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    public void Reset() {
        // Does nothing until a Save has run with isSave on, so the first OnEnable keeps the scene
        // as authored.
        if (isSave && hasSave) {
            if (realtimeLight != null) {
                realtimeLight.transform.rotation = Quaternion.Euler(saveRotation);
                realtimeLight.color = saveRealtimeLightColor;

            }
            RenderSettings.fogColor = saveFogColor;
            if (charactorRenderers != null) {
                for (int i = 0; i < charactorRenderers.Length; i++) {
                    for (int j = 0; j < charactorRenderers[i].sharedMaterials.Length; j++) {
                        // One saved color, taken from the first material of the first renderer, is
                        // written to every character material.
                        charactorRenderers[i].sharedMaterials[j].color = charactorColor;
                    }
                }
            }

            mainSceneData.Reset();
            skyData.Reset();
        }
    }

    /// <summary>
    /// 保存状态
    /// </summary>
    public void Save() {
        if (isSave) {
            hasSave = true;
            if (realtimeLight != null) {
                saveRotation = realtimeLight.transform.rotation.eulerAngles;
                saveRealtimeLightColor = realtimeLight.color;
            }
            saveFogColor = RenderSettings.fogColor;
            if (charactorRenderers != null && charactorRenderers.Length > 0 && charactorRenderers[0] != null) {
                charactorColor = charactorRenderers[0].sharedMaterials[0].color;
            }
            mainSceneData.Save();
            skyData.Save();
        }
    }
    /// <summary>
    /// Disabling stores the current look through Save and re-enabling restores it through Reset.
    /// </summary>
    void OnEnable() {
        Reset();
    }
    void OnDisable() {
        Save();
    }

    /// <summary>
    /// 表演初始化
    /// </summary>
    public void Play() {
        // Character renderers are gathered here rather than in Init, so only characters under
        // charactorPoint at Play time are recolored.
        charactorRenderers = charactorPoint.GetComponentsInChildren<Renderer>();
        // The light starts at beginRotation; BeginDay rotates it toward endRotation and EndDay
        // rotates it back.
        realtimeLight.transform.rotation = Quaternion.Euler(beginRotation);
        for (int i = 0; i < dayNightEffectGroup.Length; i++) {
            dayNightEffectBaseList[i].Init();
        }
        if (isAutoChange) {
            BeginDay();
        }
    }



    //变化
    void Update() {
        // -1 means no transition is running. Progress is the sun's x distance from the target
        // phase's start point divided by that phase's span. For example, afternoon with
        // afternoonPoint at x 0, afternoonEndPoint at x -10 and the sun at x -4 gives 4 / 10 =
        // 0.4.
        if (currentChangeState != -1) {
            //判断当前改变了多少的数值

            float currentLength = 0;
            if (currentChangeState == 0) {
                currentLength = Mathf.Abs(sun.transform.position.x - afternoonPoint.transform.position.x);
            } else if (currentChangeState == 1) {
                currentLength = Mathf.Abs(sun.transform.position.x - nightPoint.transform.position.x);
            } else if (currentChangeState == 2) {
                currentLength = Mathf.Abs(sun.transform.position.x - morningPoint.transform.position.x);
            }
            //当前变化的百分比
            float currentPercent = currentLength / xLenght;
            //场景1改变
            mainSceneData.Update(currentPercent);
            //改变
            skyData.Update(currentPercent);
            //场景雾改变
            RenderSettings.fogColor = Color.Lerp(beginFogColor, endFogColor, Mathf.Clamp(currentPercent, 0, 1));
            //灯光改变
            if (realtimeLight != null) {
                realtimeLight.color = Color.Lerp(beginRealtimeLightColor, endRealtimeLightColor, Mathf.Clamp(currentPercent, 0, 1));
            }
            if (firePointLight != null) {
                firePointLight.intensity = Mathf.Lerp(beginFirePointLightIntensity, endFirePointLightIntensity, Mathf.Clamp(currentPercent, 0, 1));
            }
            //人物颜色改变
            if (charactorRenderers != null) {
                for (int i = 0; i < charactorRenderers.Length; i++) {
                    for (int j = 0; j < charactorRenderers[i].sharedMaterials.Length; j++) {
                        // Every character material gets the same blended color, overwriting any
                        // per-material differences.
                        charactorRenderers[i].sharedMaterials[j].color = Color.Lerp(beginCharactorColor, endCharactorColor, Mathf.Clamp(currentPercent, 0, 1));
                    }
                }
            }
            // The transition ends once the sun has covered the full span; the final frame applies
            // values clamped to 1.
            if (currentLength >= xLenght) {
                currentChangeState = -1;
            }
        }
        //播放音效
        audioRandomTime -= Time.deltaTime;
        // When the timer runs out, a random clip from the current day or night list plays and the
        // timer resets to 5–9 whole seconds, because the int overload of Random.Range excludes its
        // upper bound. With an empty list the timer is not reset, so the check repeats every
        // frame.
        if (audioRandomTime <= 0) {
            if (currentState == 0) {
                if (nightAudioIDs.Length > 0) {
                    audioRandomTime = Random.Range(5, 10);
                    AudioManager.Instance.PlayGameAudio(nightAudioIDs[Random.Range(0, nightAudioIDs.Length)], false);
                }
            } else {
                if (dayAudioIDs.Length > 0) {
                    audioRandomTime = Random.Range(5, 10);
                    AudioManager.Instance.PlayGameAudio(dayAudioIDs[Random.Range(0, dayAudioIDs.Length)], false);
                }
            }
        }
    }

    /// <summary>
    /// 太阳到自己，月亮到初始
    /// </summary>
    public void BeginDay() {
        currentState = 1;
        sun.SetActive(true);
        // The sun follows the path linearly over dayTime seconds and EndDay runs on arrival. With
        // movetopath false, no extra curve is added from the sun's current position to the path
        // start.
        Hashtable tmpData = iTween.Hash("path", sunMovePath, "movetopath", false, "easetype", iTween.EaseType.linear, "time", dayTime, "oncomplete", new iTween.CompleteMethod(EndDay), "oncompletetarget", this.gameObject);
        iTween.MoveTo(sun, tmpData);
        for (int i = 0; i < dayNightEffectGroup.Length; i++) {
            dayNightEffectBaseList[i].Morning();
        }
        tmpData = iTween.Hash("rotation", endRotation, "easetype", iTween.EaseType.linear, "time", dayTime);
        // Stopping first cancels any rotation tween still running on the light, so only one
        // rotation drives it.
        iTween.Stop(realtimeLight.gameObject);
        iTween.RotateTo(realtimeLight.gameObject, tmpData);
    }

    /// <summary>
    /// 太阳到结束点，加速
    /// </summary>
    public void BeginNight() {
        iTween tmpTween = sun.GetComponent<iTween>();
        if (tmpTween != null) {
            // A running sun tween is passed to AccelerateByFixTime with 3. If the sun has no tween
            // and it is still day, night starts at once.
            tmpTween.AccelerateByFixTime(3);
        } else {
            if (currentState == 1) {
                EndDay();
            }
        }
    }

    /// <summary>
    /// 进入投票界面的时候调用的，强制变成早上
    /// </summary>
    public void ToMorning() {
        // Snaps the light back to beginRotation before forcing the morning transition and marking
        // the state as day.
        iTween.Stop(realtimeLight.gameObject);
        realtimeLight.transform.rotation = Quaternion.Euler(beginRotation);
        ChangeToMorning();
        currentState = 1;
    }
    /// <summary>
    /// 白天结束，月亮从开始到结束
    /// </summary>
    void EndDay() {
        currentState = 0;
        sun.SetActive(false);
        moon.SetActive(true);
        // The moon runs the same path over nightTime, then EndNight follows; the light rotates
        // back to beginRotation over the same time.
        Hashtable tmpData = iTween.Hash("path", sunMovePath, "movetopath", false, "easetype", iTween.EaseType.linear, "time", nightTime, "oncomplete", new iTween.CompleteMethod(EndNight), "oncompletetarget", this.gameObject);
        iTween.MoveTo(moon, tmpData);

        for (int i = 0; i < dayNightEffectGroup.Length; i++) {
            dayNightEffectBaseList[i].Night();
        }
        tmpData = iTween.Hash("rotation", beginRotation, "easetype", iTween.EaseType.linear, "time", nightTime);
        iTween.Stop(realtimeLight.gameObject);
        iTween.RotateTo(realtimeLight.gameObject, tmpData);


    }

    /// <summary>
    /// 夜晚结束，控制BeginDay
    /// </summary>
    void EndNight() {
        moon.SetActive(false);
        // The cycle restarts by itself only when isAutoChange is set; otherwise BeginDay must be
        // called again.
        if (isAutoChange) {
            BeginDay();
        }
    }

    public void ChangeToMorning() {
        // State numbers are 0 afternoon, 1 night and 2 morning, matching
        // DayAndNightSceneData.Change. The two points bound the span that Update measures.
        Change(2, morningPoint.transform, morningEndPoint.transform);
    }


    /// <summary>
    /// 变成下午
    /// </summary>
    public void ChangeToAfternoon() {
        Change(0, afternoonPoint.transform, afternoonEndPoint.transform);
    }

    public void ChangeToNight() {
        Change(1, nightPoint.transform, nightEndPoint.transform);
    }

    /// <summary>
    /// 改变日夜
    /// </summary>
    private void Change(int changeState, Transform start, Transform end) {
        //场景1改变
        mainSceneData.Change(changeState);
        //改变
        skyData.Change(changeState);

        if (changeState == 0) {
            //下午
            endFogColor = afternoonFogColor;
            beginFogColor = morningFogColor;

            endCharactorColor = afternoonCharactorColor;
            beginCharactorColor = morningCharactorColor;

            endRealtimeLightColor = afternoonRealtimeLightColor;
            beginRealtimeLightColor = morningRealtimeLightColor;

            endFirePointLightIntensity = afternoonFirePointIntensity;
            beginFirePointLightIntensity = morningFirePointIntensity;
            for (int i = 0; i < dayNightEffectBaseList.Count; i++) {
                dayNightEffectBaseList[i].ToAfternoon();
            }
        } else if (changeState == 1) {
            //晚上
            endFogColor = nightFogColor;
            beginFogColor = afternoonFogColor;
            endCharactorColor = nightCharactorColor;
            beginCharactorColor = afternoonCharactorColor;
            endRealtimeLightColor = nightRealtimeLightColor;
            beginRealtimeLightColor = afternoonRealtimeLightColor;
            endFirePointLightIntensity = nightFirePointIntensity;
            beginFirePointLightIntensity = afternoonFirePointIntensity;
            for (int i = 0; i < dayNightEffectBaseList.Count; i++) {
                dayNightEffectBaseList[i].ToNight();
            }
        } else if (changeState == 2) {
            //早上
            endFogColor = morningFogColor;
            beginFogColor = nightFogColor;
            endCharactorColor = morningCharactorColor;
            beginCharactorColor = nightCharactorColor;
            endRealtimeLightColor = morningRealtimeLightColor;
            beginRealtimeLightColor = nightRealtimeLightColor;
            endFirePointLightIntensity = morningFirePointIntensity;
            beginFirePointLightIntensity = nightFirePointIntensity;
            for (int i = 0; i < dayNightEffectBaseList.Count; i++) {
                dayNightEffectBaseList[i].ToMorning();
            }
        }
        // Only x positions count, so both the span and the progress in Update ignore height and
        // depth.
        xLenght = Mathf.Abs(end.position.x - start.position.x);
        // Set before OpenSmallEffectGroup, which reads it to choose the group to show.
        currentChangeState = changeState;
        OpenSmallEffectGroup();
    }

    private void OpenSmallEffectGroup() {
        for (int i = 0; i < afternoonSmallEffectGroup.smallEffects.Length; i++) {
            // After a change, exactly one phase's effect group is active and the other two are
            // switched off.
            afternoonSmallEffectGroup.smallEffects[i].SetActive(currentChangeState == 0);
        }
        for (int i = 0; i < morningSmallEffectGroup.smallEffects.Length; i++) {
            morningSmallEffectGroup.smallEffects[i].SetActive(currentChangeState == 2);
        }
        for (int i = 0; i < nightSmallEffectGroup.smallEffects.Length; i++) {
            nightSmallEffectGroup.smallEffects[i].SetActive(currentChangeState == 1);
        }
    }
    /// <summary>
    /// 清除掉人物材质，避免报错
    /// </summary>
    public void ClearCharactorRenderData() {
        if (charactorRenderers != null) {
            // Update, Save and Reset then skip character materials until Play gathers them again.
            charactorRenderers = null;
        }
    }
}
