using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flashes its image between a given sprite and its own for a moment, ending on its own.
/// </summary>
public class Effect : MonoBehaviour
{
	private const float DURATION = 1.0f;
	private const float INTERVAL = 0.1f;
	
	private Image image;
	private Sprite ownSprite, effectSprite;
	private float timer = -1;
	
	void Awake(){
		image = GetComponent<Image>();
		ownSprite = image.sprite;
	}
	
	public void runEffect(string sprite){
		effectSprite = Resources.Load <Sprite> (sprite);
		timer = 0;
	}
	
	void Update(){
		if(timer < 0)
			return;
		
		timer += Time.deltaTime;
		if(timer >= DURATION){
			timer = -1;
			image.sprite = ownSprite;
		}else{
			image.sprite = ((int)(timer / INTERVAL) % 2 == 0) ? effectSprite : ownSprite;
		}
	}
}
