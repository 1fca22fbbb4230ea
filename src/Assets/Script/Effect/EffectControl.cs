/*
 * Spawns pooled visual effects. CreateOne picks a prefab by index and fetches the pool named
 * "Pool_" plus the prefab's name. It sets that prefab as the pool's template and parents the pool
 * under this object with identity local position and scale. It then takes an Effecttem, activates
 * it at the target's world position and records it. DesObjAll returns every recorded effect to its
 * pool and starts a new list. Entries stay in the list until DesObjAll, even after an Effecttem
 * has restored itself on its own.
 */
using UnityEngine;
using System.Collections.Generic;
using AndrewBox;
using AndrewBox.Comp;
using AndrewBox.Pool;

public class EffectControl : BaseBehavior
{
    [Header("特效预制")]
    public List<GameObject> effectList;
    [Header("生产的特效列表")]
    public List<GameObject> createEffectList;
    [Tooltip("组件对象池")]
    private Pool_Comp effectPool;

    public static EffectControl _instance;

    void OnEnable()
    {
    }

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    public void DesObjAll()
    {
        for (int i = 0; i < createEffectList.Count; i++)
        {
            createEffectList[i].GetComponent<Effecttem>().restore();
        }
        createEffectList = new List<GameObject>();
    }

    public Effecttem CreateOne(Transform target,int index)
    {
        // The index must be valid for effectList. Pools are keyed by prefab name, so a prefab
        // named "Hit" uses "Pool_Hit", and two prefabs with the same name share one pool.
        string name = "Pool_" + effectList[index].name;
        effectPool = Singletons.Get<Pool_Comp>(name);
        effectPool.getList<Effecttem>().setTemplate(effectList[index]);
        effectPool.transform.parent = transform;
        effectPool.transform.localPosition = new Vector3(0, 0, 0);
        effectPool.transform.localScale = new Vector3(1,1, 1);
        Effecttem obj = effectPool.takeUnit<Effecttem>();
        obj.GetComponent<Effecttem>().Info();
        obj.gameObject.SetActive(true);
        // The position is set after activation and copies the target's world position only, not
        // its rotation.
        obj.transform.position = target.position;
        obj.transform.localScale = new Vector3(1,1,1);
        createEffectList.Add(obj.gameObject);
        return obj;
    }
    
}
