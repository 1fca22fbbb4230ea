/*
 * One recommendation tile: downloads an image from imgURL into the RawImage and, when clicked,
 * opens gameURL through SDKTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RecItem : MonoBehaviour
{
    [Header("图片")]
    public RawImage img;
    public Color color;
    private RawImage sImg;
    [Header("图片url")]
    public string imgURL = string.Empty;
    [Header("跳转URL")]
    public string gameURL = string.Empty;


    private void OnEnable()
    {
        // Re-enabling a tile retries the download only if no texture has arrived yet and a URL is
        // set.
        if (img.texture == null && imgURL != string.Empty)
        {
            StartCoroutine(loadNetwork());
        }
    }
    void Update()
    {
    }
    public void Info(string _imgURL, string _gameURL)
    {
        imgURL = _imgURL;
        gameURL = _gameURL;
        if (imgURL != null)
        {
            StartCoroutine(loadNetwork());
        }
    }
    //按钮触发事件
    public void BtnClick()
    {
        SDKTool._instan.JumpWebView(gameURL);
    }
    //加载网络图片
    IEnumerator loadNetwork()
    {
        WWW date = new WWW(imgURL);
        yield return date;
        // On error the texture and tint stay as they were, and the request is disposed either way.
        if (string.IsNullOrEmpty(date.error))
        {
            this.img.texture = date.texture;
            this.img.color = color;
        }
        date.Dispose();

    }
}
