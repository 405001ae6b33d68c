/*
 * Sizes this object's GUI texture to the screen by setting a pixel inset centred on its position.
 */
using UnityEngine;

public class SetTextureByScreen : MonoBehaviour {
    public bool squareFullBol = true;
    public bool TwoByOne;

	// Use this for initialization
	public void Start () {

        if (squareFullBol)
        {
            guiTexture.pixelInset = new Rect(-1 * (Screen.height / 2), -1 * (Screen.height / 2), Screen.height, Screen.height);
        }

        if (Screen.width < 1024)
        {
            if (TwoByOne)
            {
                // TwoByOne overrides the square inset. An 800-pixel-wide screen gives (-400, -200,
                // 800, 400), and from 1024 wide upward the size is fixed at 1024 by 512.
                guiTexture.pixelInset = new Rect(-1 * (Screen.width / 2), -1 * (Screen.width / 4), Screen.width, Screen.width / 2); 
            }
        }
        else if (Screen.width >= 1024 && TwoByOne)
        {
            guiTexture.pixelInset = new Rect(-512, -256, 1024, 512); 
        }
	}	
}
