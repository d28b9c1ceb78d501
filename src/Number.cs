using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number with thousands separators on its label. SetNumberWithAnimation counts from the
/// shown value to the new one, playing the clip, then sends onNumberAnimationEnded upwards; at once
/// when the value does not change. SetNumber during a count shows the new value for the rest of it.
/// </summary>
public class Number : MonoBehaviour
{
	private const float DURATION = 1.0f;
	
	private AudioSource source;
	private AudioClip clip;
	private int shown, from, to;
	private float timer = -1;
	
	public void SetNumber(int number){
		from = to = number;
		Show(number);
	}
	
	public void SetAudio(AudioSource source, AudioClip clip){
		this.source = source;
		this.clip = clip;
	}
	
	public void SetNumberWithAnimation(int number){
		if(number == shown){
			SetNumber(number);
			SendMessageUpwards("onNumberAnimationEnded");
			return;
		}
		
		from = shown;
		to = number;
		timer = 0;
		if(source != null)
			source.PlayOneShot(clip);
	}
	
	void Update(){
		if(timer < 0)
			return;
		
		timer += Time.deltaTime;
		if(timer >= DURATION){
			timer = -1;
			Show(to);
			SendMessageUpwards("onNumberAnimationEnded");
		}else{
			Show(from + (int)((to - from) * timer / DURATION));
		}
	}
	
	private void Show(int number){
		shown = number;
		GetComponent<Text>().text = string.Format("{0:#,###0}", number);
	}
}
