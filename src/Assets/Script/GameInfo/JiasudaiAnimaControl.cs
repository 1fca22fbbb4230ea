/*
 * Scrolls a material's texture left by 0.01 in X on every frame, so the scroll rate follows the
 * frame rate. X is never reset, so enabling and disabling reapply the current offset rather than
 * starting over.
 */
using UnityEngine;

public class JiasudaiAnimaControl : MonoBehaviour
{
    public Material jiasudaiMaterial;
    private float X;
    // Use this for initialization
    void Start()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0);
    }
    void OnEnable()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0);
    }
    // Update is called once per frame
    void Update()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X-=0.01f, 0);
    }
    void OnDisable()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0);
    }
}
