using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reel: three rows of its strip (above, payline, below) as child images whose sprites name the
/// symbols. It scrolls after spinReel, brakes onto the chosen stop after stopReel, and reports back
/// to Game through SendMessageUpwards: onReelBroke(offset * 10 + tag) when it starts braking, where
/// the offset (0 to 9) grows with the time it still takes to rest, onReelStopped(tag) at rest, and
/// onReelAdjusted(tag) after startAdjust.
/// </summary>
public class Reel : MonoBehaviour
{
	private const float ROW_HEIGHT = 130;
	private const float SPEED = 80;
	private const float BRAKE_ROWS = 4;
	private const float ADJUST_TIME = 0.2f;
	private const float EFFECT_TIME = 0.4f;
	
	private int reelTag;
	private int[] strip;
	private Image[] rows;
	
	// Rows travelled: the strip stop on the payline is its floor, wrapped.
	private float position;
	private bool isSpinning, isStopping, isBraking, isAdjusting;
	private float spinTime, stopTime;
	private int stopIndex;
	private float brakeFrom, brakeTimer, brakeDistance;
	private float adjustFrom, adjustTimer;
	private int adjustRows;
	private int effectRow;
	private float effectTimer;
	
	public void initReel(int tag, int[] strip, int index){
		reelTag = tag;
		this.strip = strip;
		position = index;
		
		rows = new Image[3];
		for(int i = 0; i < 3; i ++){
			GameObject row = new GameObject("Row_" + i);
			rows[i] = row.AddComponent<Image>();
			row.transform.SetParent(transform, false);
			row.transform.localPosition = new Vector3(0, (1 - i) * ROW_HEIGHT, 0);
		}
		ShowRows();
	}
	
	public void spinReel(float delay){
		isSpinning = true;
		isStopping = false;
		isBraking = false;
		spinTime = Time.time + delay;
	}
	
	public void stopReel(float delay, int index){
		isStopping = true;
		stopTime = Time.time + delay;
		stopIndex = index;
	}
	
	public void startAdjust(int n){
		isAdjusting = true;
		adjustFrom = position;
		adjustRows = n;
		adjustTimer = 0;
	}
	
	public void runEffect(int row){
		effectRow = row + 1;
		effectTimer = EFFECT_TIME;
	}
	
	void Update(){
		if(isSpinning && Time.time >= spinTime){
			if(!isBraking){
				position += SPEED * Time.deltaTime;
				if(isStopping && Time.time >= stopTime)
					Brake();
			}else{
				// Runs at full speed until BRAKE_ROWS remain, then slows evenly to rest.
				brakeTimer += Time.deltaTime;
				float cruise = (brakeDistance - BRAKE_ROWS) / SPEED;
				float slow = 2 * BRAKE_ROWS / SPEED;
				if(brakeTimer >= cruise + slow){
					isSpinning = false;
					position = stopIndex;
					SendMessageUpwards("onReelStopped", reelTag);
				}else if(brakeTimer < cruise){
					position = brakeFrom + SPEED * brakeTimer;
				}else{
					float t = brakeTimer - cruise;
					position = brakeFrom + brakeDistance - BRAKE_ROWS + SPEED * t * (1 - t / (2 * slow));
				}
			}
			ShowRows();
		}
		
		if(isAdjusting){
			adjustTimer += Time.deltaTime;
			if(adjustTimer >= ADJUST_TIME){
				isAdjusting = false;
				position = Wrap((int)Math.Round(adjustFrom) + adjustRows);
				ShowRows();
				SendMessageUpwards("onReelAdjusted", reelTag);
			}else{
				position = adjustFrom + adjustRows * adjustTimer / ADJUST_TIME;
				ShowRows();
			}
		}
		
		if(effectTimer > 0){
			effectTimer -= Time.deltaTime;
			rows[effectRow].color = (effectTimer > 0 && (int)(effectTimer * 10) % 2 == 0) ? new Color(1, 1, 0.5f) : Color.white;
		}
	}
	
	/// <summary>
	/// Plans the rest at the chosen stop, at least BRAKE_ROWS ahead. The time to rest, in steps of
	/// 0.03 s up to 9, is the offset sent with onReelBroke, so Game waits longer before stopping the
	/// next reel and that reel always rests after this one.
	/// </summary>
	private void Brake(){
		int next = (int)Math.Ceiling(position);
		brakeDistance = next + Wrap(stopIndex - next) - position;
		if(brakeDistance < BRAKE_ROWS)
			brakeDistance += strip.Length;
		
		isBraking = true;
		brakeFrom = position;
		brakeTimer = 0;
		
		float restIn = (brakeDistance + BRAKE_ROWS) / SPEED;
		SendMessageUpwards("onReelBroke", Math.Min(9, (int)(restIn / 0.03f)) * 10 + reelTag);
	}
	
	private void ShowRows(){
		int index = (int)Math.Floor(position);
		for(int i = 0; i < 3; i ++)
			rows[i].sprite = Resources.Load <Sprite> ("Images/item_" + strip[Wrap(index + i - 1)]);
	}
	
	private int Wrap(int index){
		return (index % strip.Length + strip.Length) % strip.Length;
	}
}
