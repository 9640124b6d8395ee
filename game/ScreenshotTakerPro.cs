/// <summary>
/// Saves one PNG per camera when P or O goes down. Update sorts every camera by depth and numbers
/// the files from 1 in that order. With P each image is screen-sized and read without rendering.
/// With O each camera renders into a new 4444 by 2500 RGB565 render texture, which is read back and
/// then destroyed. Files go to a screenshots folder under the data path in the editor and beside it
/// in a player, named with the current time and the number.
/// </summary>
[System.Serializable]
public class ScreenshotTakerPro : UnityEngine.MonoBehaviour {
    public ScreenshotTakerPro() {
    }
    public void Update() {
        if (UnityEngine.Input.GetKeyDown("p") || UnityEngine.Input.GetKeyDown("o")) {
            // When both keys go down in the same frame, the O mode wins.
            bool useSpecialPixelCamera = UnityEngine.Input.GetKeyDown("o");
            int WIDTH = 4444;
            int HEIGHT = 2500;
            if (!useSpecialPixelCamera) {
                WIDTH = UnityEngine.Screen.width;
                HEIGHT = UnityEngine.Screen.height;
            }
            UnityEngine.Camera[] cameras = (UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Camera)) as UnityEngine.Camera[]);
            int numberBase = 1;
            UnityEngine.Camera currentCamera = null, anotherCamera = null;
            UnityScript.Lang.Array arr = (UnityScript.Lang.Array)cameras;
            // Insertion sort by depth, lowest first: each camera moves strictly deeper ones one
            // slot right, so equal depths keep their found order and depths 2, 0, 1 come out as 0,
            // 1, 2.
            for (int x=0; x < arr.length; x++) {
                anotherCamera = (UnityEngine.Camera)arr[x];
                int y = x;
                for (; y > 0 && (currentCamera = (UnityEngine.Camera)arr[y - 1]).depth > anotherCamera.depth; y--) {
                    arr[y] = currentCamera;
                }
                arr[y] = anotherCamera;
            }
            cameras = arr.ToBuiltin(typeof(UnityEngine.Camera)) as UnityEngine.Camera[];
            UnityEngine.RenderTexture renderTexture = null;
            foreach (UnityEngine.Camera camera in cameras) {
                if (useSpecialPixelCamera) {
                    renderTexture = new UnityEngine.RenderTexture(WIDTH, HEIGHT, 24, UnityEngine.RenderTextureFormat.RGB565);
                    camera.targetTexture = renderTexture;
                    camera.Render();
                }
                UnityEngine.Texture2D image = new UnityEngine.Texture2D(WIDTH, HEIGHT, UnityEngine.TextureFormat.RGB24, false);
                if (useSpecialPixelCamera) UnityEngine.RenderTexture.active = renderTexture;
                // Reads from RenderTexture.active, which is the camera's own texture in O mode and
                // the current render target in P mode.
                image.ReadPixels(new UnityEngine.Rect(0, 0, WIDTH, HEIGHT), 0, 0, false);
                if (useSpecialPixelCamera) UnityEngine.RenderTexture.active = null;
                camera.targetTexture = null;
                if (useSpecialPixelCamera) UnityEngine.Object.Destroy(renderTexture);
                byte[] png = image.EncodeToPNG();
                System.IO.File.WriteAllBytes(((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
                                        ? UnityEngine.Application.dataPath + "/screenshots/screen"
                                        : UnityEngine.Application.dataPath + "/../screenshots/screen") 
                                        + System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + " "
                                        + numberBase + ".png", png);
                numberBase++;
                UnityEngine.Object.DestroyImmediate(image);
            }
        }
    }
    public void Main() {
    }
}
