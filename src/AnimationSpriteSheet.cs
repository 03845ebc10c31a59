/*
 * Animates a sprite sheet by moving the material's main texture scale and offset each frame to the
 * cell for the current time.
 */
using UnityEngine;

public class AnimationSpriteSheet : MonoBehaviour {

    //设置动画的宽和高
    public float uvX = 4;
    public float uvY = 2;

	//帧率
	public float fps = 2;

	void Start ()
    {
		// Zero is replaced by 1 so that the later divisions by uvX and uvY stay defined.
		uvX = uvX == 0 ? 1 : uvX;
		uvY = uvY == 0 ? 1 : uvY;
	}

	// Update is called once per frame
	void Update ()
    {
        //取图像总数
        float f = Mathf.Floor(Time.time * fps);
        f = f % (uvX*uvY);

        //每图宽、高
        Vector2 uvSize = new Vector2(1 / uvX,1 / uvY);


        float lieShu = f % uvX;
        float hangShu = Mathf.Floor(f / uvX);

        // For a 4x2 sheet at frame 5, the column is 1 and the row is 1, which gives offset (0.25,
        // 0), and rows are counted down from the top.
        Vector2 uvOffset = new Vector2(lieShu*uvSize.x,1-uvSize.y-hangShu*uvSize.y);

        //索引图片
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex",uvOffset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex",uvSize);
	}
}
