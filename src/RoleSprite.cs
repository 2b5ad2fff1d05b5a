/*
 * A battle role shown in the scene. Assigning BattlePlayerData copies its index and role id into
 * the base sprite and refreshes the head info once it exists. OnLoad instantiates the role prefab
 * under the player position group and sets its shared materials to white. It registers the role
 * properties, binds the prefab's BaseRenderComponent and creates a head info item under the main
 * UI camera before base loading. OnRelease destroys that item and clears the interaction selection
 * if this role is selected.
 */
using System.Linq;
using UnityEngine;

public class RoleSprite : BaseSprite
{
    /// <summary>
    /// Assigning through the property runs its setter. headInfo is still null at this point, so no
    /// refresh happens.
    /// </summary>
    public RoleSprite(BattlePlayerData battlePlayerData)
    {
        this.BattlePlayerData = battlePlayerData;
    }

    GameObject _objTombstone;
    public BattlePlayerData BattlePlayerData
    {
        get { return battlePlayerData; }
        set
        {
            battlePlayerData = value;
            // The value must be non-null, because its fields are read straight away.
            Index = value.Index;
            ID = value.RoleID;
            if (headInfo != null) headInfo.Refresh();
        }
    }
    private BattlePlayerData battlePlayerData;
    private BaseRenderComponent baseRenderComponent;
    private PlayerHeadInfoItem headInfo;

    // 角色的正上方的头部挂点
    public Transform HeadPoint
    {
        get
        {
            // Valid only after OnLoad has bound baseRenderComponent and when the prefab assigns
            // headPoint.
            return baseRenderComponent.headPoint.transform;
        }
    }
    // 角色身体中间点，常用于飞到角色身体的特效挂点
    public Transform ChestPoint
    {
        get
        {
            return baseRenderComponent.chestPoint.transform;
        }
    }

    protected override void OnLoad()
    {
        gameObject = ResourcesManager.Instance.ResourcesLoadInstance(
            battlePlayerData.rolePrototype.prefabPath);
        gameObject.transform.parent = currentScene.sceneRender.playerPositionGroupPoint.transform;

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            for (int j = 0; j < renderers[i].sharedMaterials.Length; j++)
            {
                // Shared materials are the asset instances, so every object using them turns white
                // too.
                renderers[i].sharedMaterials[j].color = Color.white;
            }
        }

        AddProperty((int)global::Property.RoleID, battlePlayerData.RoleID);
        AddProperty((int)global::Property.RoleIndex, battlePlayerData.Index);

        // This must follow instantiation. It sets the component's owner so clicks on the prefab
        // select this role.
        InitBaseRenderComponent();

        var headPrefab = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/PlayerHeadInfo") as GameObject;
        // The head info is parented to the UI camera, not to the role, so it is destroyed
        // explicitly in OnRelease.
        GameObject headObj = NGUITools.AddChild(Game.Instance.mainUICamera.gameObject, headPrefab);
        headInfo = headObj.GetComponent<PlayerHeadInfoItem>();
        headInfo.Init(this);

        base.OnLoad();
    }
    public override void InitBaseRenderComponent()
    {
        baseRenderComponent = gameObject.GetComponent<BaseRenderComponent>();
        baseRenderComponent.owner = this;
        base.InitBaseRenderComponent();
    }
    protected override void OnPropertyChanged(int id, object oldValue, object newValue)
    {
        base.OnPropertyChanged(id, oldValue, newValue);
    }

    public override void OnUpdate(float ElapsedSeconds)
    {
        base.OnUpdate(ElapsedSeconds);
    }
    //死亡
    public void OnDie()
    {
        ParticleManager.Instance.ShowParticle(battlePlayerData.rolePrototype.deathPath, transform.position, 0);

        // The tombstone is created only once, but the death particle plays on every call.
        if (_objTombstone == null)
        {
            var tombstonePrefab = ResourcesManager.Instance.ResourcesLoad(battlePlayerData.rolePrototype.tombstonePath) as GameObject;
            _objTombstone = NGUITools.AddChild(this.gameObject, tombstonePrefab);
            // Hiding the renderer's object leaves only the tombstone visible.
            baseRenderComponent.render.gameObject.SetActive(false);
        }
    }
    protected override void OnRelease()
    {
        GameObject.Destroy(headInfo.gameObject);
        var selectRoleInfo = ModuleManager.Instance.GetModule<InteractActionModule>().SelectRoleInfo;
        if (selectRoleInfo != null && selectRoleInfo.Equals(this))
        {
            ModuleManager.Instance.GetModule<InteractActionModule>().SelectTarget(null);
        }
        base.OnRelease();
    }
    public void AddHeadInteractIcon(InteractPrototype interactPrototype)
    {
        headInfo.AddHeadInteractiveIcon(interactPrototype);
    }
    public void SetSpritePosition(Vector3 position)
    {
        var beforePosition = transform.position;
        transform.position = position;
        var cameraControl = currentScene.sceneRender.mainSceneGroup.focusCamera.GetComponent<CameraControl>();
        // The camera refocuses only for the local player's own role, and only on jumps longer than
        // 1 unit.
        if (battlePlayerData.IsPlayerSelf && Vector3.Distance(beforePosition, position) > 1)
        {
            cameraControl.Focus(position);
        }
    }
}
