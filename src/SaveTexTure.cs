/*
 * Exports every sprite found under a Resources folder named xml as its own PNG file, written to a
 * folder next to the Assets folder, then passes that folder to the operating system to open. Each
 * sprite's rectangle is copied out of its texture into a new texture. That texture is shown on the
 * RawImage until the end of the frame, then encoded and written under the sprite's name.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class SaveTexTure : MonoBehaviour 
{
    RawImage rawImage;
    string dir;
	// Use this for initialization
	void Start ()
    {
        // Works only when dataPath contains "Assets", as in the Editor; otherwise LastIndexOf
        // returns -1 and Remove throws.
        dir = Application.dataPath.Remove(Application.dataPath.LastIndexOf("Assets")) + "保存图片";
        rawImage = this.GetComponent<RawImage>();
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        StartCoroutine(Change());
	}

    IEnumerator Change()
    {
        Sprite[] xml = Resources.LoadAll<Sprite>("xml");
        print("要保存的图片张数为：" + xml.Length);

        foreach (var sp in xml)
        {
            Texture2D tex = new Texture2D((int)sp.textureRect.width, (int)sp.textureRect.height);
            // GetPixels needs the sprite's texture to be readable, and sprites that share a name
            // overwrite the same file.
            Color[] colors = sp.texture.GetPixels((int)sp.textureRect.x, (int)sp.textureRect.y, (int)sp.textureRect.width, (int)sp.textureRect.height);
            tex.SetPixels(colors);
            tex.Apply();
            rawImage.texture = tex;
            yield return new WaitForEndOfFrame();
            var bytes = (rawImage.texture as Texture2D).EncodeToPNG();
            System.IO.File.WriteAllBytes(dir + "/" + sp.name + ".png", bytes);
        }
        System.Diagnostics.Process.Start(dir);
        print("图片保存完毕");
    }
}
