/*
 * Keeps inactive GameObjects in lists keyed by their name so they can be reused instead of
 * instantiated again. Return files an object under obj.name and deactivates it. GetObj looks under
 * prefabName plus "(Clone)", the name Unity gives an Instantiate copy, and reactivates the
 * earliest stored object, or loads the prefab from Resources when none is stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool Instance;

    private Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public GameObject Return(GameObject obj)
    {
        string objName = obj.name;
        // Objects with the same name share one list, which is created on the first return of that
        // name.
        if (!pool.ContainsKey(objName))
        {
            ArrayList list = new ArrayList();
            list.Add(obj);
            pool[objName] = list;
        }
        else
        {
            pool[objName].Add(obj);
        }
        obj.SetActive(false);
        return obj;
    }

    public GameObject GetObj(string prefabName)
    {
        string key = prefabName + "(Clone)";
        GameObject result;
        if (pool.ContainsKey(key) && pool[key].Count > 0)
        {
            ArrayList list = pool[key];
            result = list[0] as GameObject;
            list.RemoveAt(0);
            result.SetActive(true);
            Debug.Log("11...");
        }
        else
        {
            result = Instantiate(Resources.Load(prefabName)) as GameObject;
            Debug.Log("22...");
        }
        return result;
    }
}
