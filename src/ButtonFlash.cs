using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks a UI Image between its starting color and flashColor, holding the original for flashOff
/// seconds and the flash color for flashOn seconds.
/// </summary>
public class ButtonFlash : MonoBehaviour
{
	public Color flashColor;
	private Color originalColor;
	
	private Image image;
	
	public float flashOn = 0.16f;
	public float flashOff = 0.3f;
	
	private float changeTime;
	private bool isOriginalColor;
	
	// Use this for initialization
	void Start ()
	{
		image = GetComponent<Image> ();
		originalColor = image.color;
	}
	
	void Update ()
	{
		if ((isOriginalColor && Time.time - changeTime >= flashOff) ||
			(!isOriginalColor && Time.time - changeTime >= flashOn))
		{
			if (isOriginalColor)
			{
				image.color = flashColor;
				isOriginalColor = false;
			}
			else
			{
				image.color = originalColor;
				isOriginalColor = true;
			}
			
			changeTime = Time.time;
		}
	}
	
	void OnEnable ()
	{
		isOriginalColor = true;
		changeTime = Time.time;
		// On first activation OnEnable runs before Start, so image is still null and the reset is
		// skipped.
		if (image)
		{
			image.color = originalColor;
		}
	}
}
