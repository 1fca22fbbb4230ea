using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds Inspector references only and has no behaviour of its own.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public Image _levelImage;
    public Text _levelName;
    public List<GameObject> _levelStarList;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
