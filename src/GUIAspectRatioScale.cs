/*
 * Scales this object once at Start so that its height follows the screen's width-to-height ratio.
 * On 720x1280 the ratio is 0.5625, so the default y of 0.1 becomes 0.05625 while x stays 0.1.
 */
using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour {
    public Vector2 scaleOnRatio1 = new Vector2(0.1f, 0.1f);//相对于标准比例720x1280的缩放比例

    private Transform myTrans;
    private float widthHeightRatio;

    void Start () {
        myTrans = transform;
        SetScale();
    }

    private void SetScale() {
        widthHeightRatio = (float)Screen.width / (float)Screen.height;
        myTrans.localScale = new Vector3(scaleOnRatio1.x, widthHeightRatio * scaleOnRatio1.y, 1);
    }
}
