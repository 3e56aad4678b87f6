using UnityEngine;
using UnityEngine.UI;

public class ButtonFlash : MonoBehaviour
{
	public Color flashColor;
	private Color originalColor;
	
	private Image image;
	
	public float flashOn = 0.16f;
	public float flashOff = 0.3f;
	
	private float changeTime;
	private bool isColor1;
	
	// Use this for initialization
	void Start ()
	{
		image = GetComponent<Image> ();
		originalColor = image.color;
	}
	
	void Update ()
	{
		// Alternates: original color for flashOff seconds, then flashColor for flashOn seconds.
		if ((isColor1 && Time.time - changeTime >= flashOff) ||
			(!isColor1 && Time.time - changeTime >= flashOn))
		{
			if (isColor1)
			{
				image.color = flashColor;
				isColor1 = false;
			}
			else
			{
				image.color = originalColor;
				isColor1 = true;
			}
			
			changeTime = Time.time;
		}
	}
	
	void OnEnable ()
	{
		// Each enable restarts on the original color.
		isColor1 = true;
		changeTime = Time.time;
		if (image)
		{
			image.color = originalColor;
		}
	}
}
