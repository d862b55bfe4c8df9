using UnityEngine;
using UnityEngine.SceneManagement;

public class ScalableCamera : MonoBehaviour
{
    public Camera cam;
    // UI 카메라인 경우 체크 
    public bool UI_Camera;

    public float baseWidth;     // 기준 해상도
    public float baseHeight;

    private float baseRatio;        // 기준 해상도 비율
    private float currentSize;       // 현재 카메라 size
    private float aspectRatio;      // 단말 해상도 비율
    private float differSize;       // 기준 대비 단말 해상도간 차이비율 
    private float resultSize;       // 결과적으로 설정될 카메라 size
    private Scene scene;            // 현재 씬 정보

    /// <summary>
    /// Skipped on long aspect screens, leaving the camera as authored.
    /// </summary>
    private void Start()
    {
        if (Global.bLongAspect)
            return;

        baseRatio = baseWidth / baseHeight;
        currentSize = cam.orthographicSize;

        Scaling();

        scene = SceneManager.GetActiveScene();
        if(UI_Camera)
            this.transform.localScale = new Vector3(resultSize, resultSize, resultSize);
    }

    private void Scaling()
    {
        aspectRatio = (float)Screen.width / Screen.height;

        // size = currentSize * baseRatio / aspectRatio. With base 1280x720 and size 5 on a 4:3
        // screen: 5 / 1.333 * 1.778 = 6.67.
        differSize = currentSize / aspectRatio;
        resultSize = differSize * baseRatio;
        cam.orthographicSize = resultSize;
        if (UI_Camera)
            this.transform.localScale = new Vector3(resultSize, resultSize, resultSize);
    }
}
