using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Alternates its image between its own sprite and a given one about twice a second. pauseBlink
/// rests on its own sprite and may be called every frame; resumeBlink starts it again.
/// </summary>
public class Blink : MonoBehaviour
{
	private const float INTERVAL = 0.25f;
	
	private Image image;
	private Sprite ownSprite, blinkSprite;
	private bool isBlinking;
	private float timer;
	
	void Awake(){
		image = GetComponent<Image>();
		ownSprite = image.sprite;
	}
	
	public void startBlink(string sprite){
		blinkSprite = Resources.Load <Sprite> (sprite);
		resumeBlink();
	}
	
	public void pauseBlink(){
		isBlinking = false;
		image.sprite = ownSprite;
	}
	
	public void resumeBlink(){
		if(!isBlinking){
			isBlinking = true;
			timer = 0;
		}
	}
	
	void Update(){
		if(!isBlinking)
			return;
		
		timer += Time.deltaTime;
		image.sprite = ((int)(timer / INTERVAL) % 2 == 0) ? ownSprite : blinkSprite;
	}
}
