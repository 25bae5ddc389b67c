/*
 * Fades a GUIText in after init_delay, holds it for display_delay, then fades it out and stops,
 * with state stepping from 0 to 4.
 */
using UnityEngine;

[System.Serializable]
public class TextFade : MonoBehaviour {

	public float init_delay=1.0f;
	public float fade_in_rate=0.1f;
	public float display_delay=5.0f;
	public float fade_out_rate=0.05f;
	private int state=0;
	private float timer=0;
	
	//States:
	//0=pre init
	//1=fade in
	//2=delay display
	//3=fade out
	//4=display end

	public void Update () {
		if (state<4) {
			timer+=Time.deltaTime;
			if (timer>=init_delay&&state==0) state=1;
			if (state==1) {
				if (guiText.material.color.a<1) {
					Color color = guiText.material.color;
					// Alpha moves by a fixed step per frame, not per second: 0.1 needs about 10
					// frames from 0 to 1.
					color.a = guiText.material.color.a+fade_in_rate;
					guiText.material.color = color;
				}
			}
			if (state==1&&guiText.material.color.a>=1) {
				state=2;
				// Timer restarts so display_delay counts from full opacity.
				timer=0;
			}
			if (state==2&&timer>=display_delay) state=3;
			if (state==3) {
				if (guiText.material.color.a>0) {
					Color color = guiText.material.color;
					color.a = guiText.material.color.a-fade_out_rate;
					guiText.material.color = color;
				}
			}
			if (state==3&&guiText.material.color.a<=0) {
				state=4;
				timer=0;
			}
		}
	}
	
	public void Main () {
	}
}
