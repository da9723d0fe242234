/*
 * Renders one camera into an offscreen texture, then on request saves it as a PNG in persistent
 * storage and shows it on a UI Image or UITexture. Capture must run before either WriteCapture
 * overload; both do nothing while no render texture exists. The most recently awoken component
 * becomes the static Instance. The first Awake in a run deletes every .png in persistent storage,
 * clearing earlier captures.
 */
using UnityEngine;

using System.IO;
using UnityEngine.UI;

public class CaptureCam : MonoBehaviour
{
 public static CaptureCam Instance = null;

 public Camera cameraComponent;
 private  RenderTexture rt;
 public bool debugFollow;
 private int captureWidth;
 private int captureHeight;
 private Texture2D pola;
    private const float polaroidScale = 0.33f;
    protected static bool hasInit = false;

    	public void Capture()
	{
		captureWidth = Screen.width;
		captureHeight = Screen.height;
		// The texture is sized to the current screen with a 24-bit depth buffer, and each call
		// replaces the field with a new one.
		rt = new RenderTexture(captureWidth, captureHeight , 24);
		cameraComponent.targetTexture = rt;
		
		// Render draws one frame into rt right away. Clearing targetTexture afterwards sends the
		// camera's output back to the screen.
		cameraComponent.Render();
		
		cameraComponent.targetTexture = null;

	}
	
	

	public void WriteCapture(string fileName, UnityEngine.UI.Image polaroidRenderer)
	{
	  if(rt!=null)
	  {
      Texture2D output = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
      // ReadPixels copies from whichever render texture is active, so rt must be made active first
      // and cleared afterwards.
      RenderTexture.active = rt;
      output.ReadPixels(new Rect(0,0,captureWidth, captureHeight),0,0);
	  cameraComponent.targetTexture = null;
	  RenderTexture.active = null;
	  byte[] bytes = output.EncodeToPNG();
	  
	  string file = Path.Combine(Application.persistentDataPath, fileName);
      Debug.Log("CaptureCam.WriteCapture:"+fileName+" path:"+file);
	  File.WriteAllBytes(file, bytes);
	  
	  // Apply uploads the read pixels to the GPU. The PNG encoding above uses the CPU-side copy,
	  // so it works before this call.
	  output.Apply();
	  
	  polaroidRenderer.sprite = Sprite.Create(output,new Rect(0,0,captureWidth,captureHeight),new Vector2 (0.5f,0.5f));

	  }
    }

    public void WriteCapture(string fileName, UITexture polaroidRenderer)
    {
        if (rt != null)
        {
            Texture2D output = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
            RenderTexture.active = rt;
            output.ReadPixels(new Rect(0, 0, captureWidth, captureHeight), 0, 0);
            cameraComponent.targetTexture = null;
            RenderTexture.active = null;
            byte[] bytes = output.EncodeToPNG();
            
            string file = Path.Combine(Application.persistentDataPath, fileName);
            Debug.Log("CaptureCam.WriteCapture:" + fileName + " path:" + file);
            File.WriteAllBytes(file, bytes);
            
            output.Apply();
            if(polaroidRenderer)
            polaroidRenderer.mainTexture = output;
            
        }
    }

	
 
   void Awake()
   {
		Instance = this;
        // hasInit is static, so the cleanup runs once per run even when more instances wake.
        if (!hasInit)
        {
            hasInit = true;
            deleteImage(Application.persistentDataPath);
        }
    }

    private void deleteImage(string srcFolder)
    {
        DirectoryInfo TheFolder = new DirectoryInfo(srcFolder);
        FileInfo[] fileInfo = TheFolder.GetFiles();
        foreach (FileInfo item in fileInfo)
        {
            // Extension includes the dot and is compared case-sensitively, so files ending in .PNG
            // are kept.
            if (item.Extension == ".png")
            {
                item.Delete();
            }
        }
    }
}
