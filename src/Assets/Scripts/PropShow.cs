/*
 * Flashes through propSprites, one sprite per frame and wrapping to the start, then deactivates
 * itself 0.5 seconds after being enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PropShow : MonoBehaviour
{
    public Image propImage;
    public List<Sprite> propSprites;
    private float cTime = 0;
    private int index = 0;


    void Start()
    {
        
    }
    private void OnEnable()
    {
        
        cTime = 0;
        index = 0;
        // Reads index 0 here, so propSprites needs at least one sprite.
        propImage.sprite = propSprites[index];
    }
    // Update is called once per frame
    void Update()
    {
        cTime += Time.deltaTime;
        if (cTime >=0.5f)
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (++index >= propSprites.Count)
        {
            index = 0;
        }
        propImage.sprite = propSprites[index];
    }
}
