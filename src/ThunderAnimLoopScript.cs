/*
 * Plays a looping texture flipbook on the object's material while fading the tint of it and its
 * first four children to transparent, then destroys the object. Update advances the flipbook on a
 * timer and steps the fade amount every frame.
 */
using UnityEngine;

public class ThunderAnimLoopScript : MonoBehaviour {
    public Texture2D[] AnimationTextures;
    public float AnimationPlaybackSpeed = 0.25f;
    private float animationTimer;
    private int currentFrame;
    private int numberOfAnimationFrames;
    private Material thunderMat;

    private bool isFractionCal = true;
    private bool isAlphLerp;
    private Color changedColor;
    private Color mainColor;
    private float speed;
    public float fraction = 0.01f;

    private Material child0Mat;
    private Material child1Mat;
    private Material child2Mat;
    private Material child3Mat;
    // Use this for initialization
    void Start () {
        numberOfAnimationFrames = AnimationTextures.Length;
        thunderMat = GetComponent<Renderer>().material;
        mainColor = thunderMat.GetColor("_TintColor");

        child0Mat = transform.GetChild(0).gameObject.GetComponent<Renderer>().material;
        child1Mat = transform.GetChild(1).gameObject.GetComponent<Renderer>().material;
        child2Mat = transform.GetChild(2).gameObject.GetComponent<Renderer>().material;
        child3Mat = transform.GetChild(3).gameObject.GetComponent<Renderer>().material;
    }
	
	// Update is called once per frame
	void Update () {
	 	// The swap happens only once the timer reaches AnimationPlaybackSpeed, and the swapping
	 	// frame adds no time, so swaps fall slightly more than that many seconds apart.
	 	if (animationTimer < AnimationPlaybackSpeed)
        {
            animationTimer += Time.deltaTime;
        }
        else
        {
            SetNextAnimationFrame();
            animationTimer = 0;
        }


        if (isFractionCal)
        {
            isAlphLerp = true;
            // The fade advances per frame, not per second, so with fraction 0.01 the object is
            // destroyed after about 100 frames.
            speed = speed + fraction;
            if (speed >= 1)
            {
                speed = 0;
                isAlphLerp = false;
                Destroy(gameObject);
            }
        }

        if (isAlphLerp)
        {
            // Lerps from the current, already faded tint, so the fading compounds: alpha 1 becomes
            // 0.99 at speed 0.01, then 0.99 × 0.98 at speed 0.02.
            changedColor = Color.Lerp(thunderMat.GetColor("_TintColor"), new Color(mainColor.r, mainColor.g, mainColor.b, 0), speed);
            thunderMat.SetColor("_TintColor", changedColor);

            child0Mat.SetColor("_TintColor", changedColor);
            child1Mat.SetColor("_TintColor", changedColor);
            child2Mat.SetColor("_TintColor", changedColor);
            child3Mat.SetColor("_TintColor", changedColor);
        }
    }

    void SetNextAnimationFrame()
    {
        // Wraps after the last texture; with three textures and currentFrame starting at 0, the
        // order is 1, 2, 0, 1.
        if (currentFrame < numberOfAnimationFrames - 1)
        {
            currentFrame++;
        }
        else
        {
            currentFrame = 0;
        }

        thunderMat.mainTexture = AnimationTextures[currentFrame];
    }
}
