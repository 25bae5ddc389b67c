/*
 * Lowers the global listener volume and raises this object's material alpha while the path value t
 * stays unchanged, and restores them once it moves. delay_timer counts stillness up to
 * stillness_delay, after which motion_timer fills over stillness_fadeout; movement drains
 * motion_timer fade_in_multiplier times faster. Outside CameraFade's state 2, its visibility sets
 * the volume instead.
 */
using UnityEngine;

[System.Serializable]
public class SoundFade : MonoBehaviour {
	
	//stillness video fade functions
	public AudioListener dsp;
	public float motion = 1;
	public float alpha_val = 1;
	
	private float motion_timer = 0;
	
	private float delay_timer = 0;
	public float stillness_delay = 30.0f;
	public float stillness_fadeout = 10.0f;
	public float stillness_bottom_volume = 0.1f;
	public float fade_in_multiplier = 2.0f;
	public float alpha_ratio = 2.0f;
	
	public float main_volume = 1;
	
	private CameraFade fadeScript;
	
	private GameObject CamObject;
	private PathFollow PathScript;
	
	float old_t = 0;

	public void Start () {
		AudioListener.volume=0;	//disable all sound but let the sound scripts as well as this one be in control of the audio system
	}
	

	public void FixedUpdate() {

		if (PathScript.t==old_t) {
			if (delay_timer<stillness_delay) {
				delay_timer+=Time.fixedDeltaTime;
			}
			if ((delay_timer>=stillness_delay)&&(motion_timer<stillness_fadeout)) {
				motion_timer+=Time.fixedDeltaTime;
			}
		} else {
			delay_timer=0;
			// Moving clears the delay at once but drains motion_timer gradually, giving a fade
			// back in.
			if (motion_timer>0) motion_timer-=Time.fixedDeltaTime*fade_in_multiplier;
			if (motion_timer<0) motion_timer=0;
		}
			
		// With main 1, bottom 0.1 and motion_timer halfway through the fadeout, volume is
		// 1-0.5×0.9 = 0.55 and alpha 0.5×0.9/2 = 0.225.
		motion = main_volume-(motion_timer/stillness_fadeout)*(main_volume-stillness_bottom_volume);
		alpha_val = (motion_timer/stillness_fadeout)*(main_volume-stillness_bottom_volume)/alpha_ratio/main_volume;

		if (motion>main_volume) motion=main_volume;
		if (motion<0) motion=0;
		
		if (alpha_val>1) alpha_val=1;
		if (alpha_val<0) alpha_val=0;
	
		if (fadeScript.state==2) {	//prioritize function on the stillness functionality rather then the initial or final fade
			Color color = renderer.material.color;
			color.a = alpha_val;
			renderer.material.color = color;
			AudioListener.volume=motion;
		} else {
			AudioListener.volume = fadeScript.visibility*main_volume;
		}


		old_t = PathScript.t;
   	}
   
	public void Awake () {
		fadeScript = (CameraFade)(GetComponent("CameraFade"));
		
		CamObject = GameObject.Find ("TrackCam");
		PathScript = (PathFollow)CamObject.GetComponent("PathFollow");
	}
}
