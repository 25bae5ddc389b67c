/*
 * Drives an AudioSource's volume from the camera's place along a looping path of points, read each
 * physics step from the PathFollow component on the object named TrackCam. Awake must fetch that
 * component before Start uses its point count. Curve methods measure the wrapped distance between
 * the camera's point and snd_loc, turn it into a target volume and ease toward it with Lerp.
 * One-shot methods instead play the clip once when the camera arrives at snd_loc.
 */
using UnityEngine;

[System.Serializable]
public class Sound : MonoBehaviour {

	public AudioSource dsp;
	public float snd_loc=0;
	public float snd_radius=0;
	public float snd_vol=1;	//volume amplifier, peak enabled volume (center of sound)
	public float transition_time=20.0f;
	public cType method=cType.S_Curve;
	public float exponent=0.5f;
	public float probability=100.0f;
	public float curr_loc=0; //camera's current location
	private int bottom=0; //sound's lower boundary
	private int top=0;	//sound's upper boundary
	
	private int init=0;
	private float rnd=0.0f;
	
	private GameObject CamObject;
	private PathFollow PathScript;
	
	private float old_loc=0;
	
	private float time=0.0f;

	public void Start () {

		// calculate the sound range
		bottom = (int)(snd_loc-snd_radius);
		// Wraps the range bounds around the point count: snd_loc 2, radius 5 and 100 points give
		// bottom -3, which becomes 97, and top 7.
		if (bottom<0) bottom+=PathScript.pointcount;
		top = (int)(snd_loc+snd_radius);
		if (top>PathScript.pointcount) top-=PathScript.pointcount;

		dsp = (AudioSource)GetComponent("AudioSource");
		
		if (method==cType.OneShot||method==cType.OneShot_Probability) {
			dsp.loop=false;
			dsp.playOnAwake=false;
			dsp.volume=1;
		} else {
			// Looping sounds start playing silently, so FixedUpdate only has to raise and lower
			// the volume.
			dsp.volume=0;
			dsp.Play ();
		}
	}
	

	
	public void FixedUpdate () {

		float vol_tmp=0;
		int range=0;
		int old_range=0;
			
		curr_loc = PathScript.soundCount;
		
		if (method==cType.S_Curve) {		//S-Curve function
			// Distance in whole points, taken the short way round: with 100 points, camera at 95
			// and sound at 5, 90 exceeds 50 and becomes |90-100| = 10.
			range = (int)Mathf.Abs(curr_loc-snd_loc);
			if (range<(-(PathScript.pointcount)/2)) range = range+PathScript.pointcount;
			else if (range>((PathScript.pointcount)/2)) range = (int)Mathf.Abs(range-PathScript.pointcount);

			// Any camera move within the radius restarts the easing clock, so the Lerp fraction
			// time/transition_time begins small again and the volume follows gradually.
			if (curr_loc!=old_loc&&range<=snd_radius) time=0;

			//calculate the next volume			
			if (range>(snd_radius/2)) {
				// With radius 10, snd_vol 1 and exponent 0.5 this gives 1 at range 0, 0.5 at range
				// 5 and 0 at range 10; beyond the radius the result goes negative and is clamped
				// below.
				vol_tmp = (1-Mathf.Pow((range-snd_radius/2.0f)/(snd_radius/2.0f),exponent))*(snd_vol)/2;
			} else {
				vol_tmp = (snd_vol/2) + (Mathf.Pow((snd_radius/2.0f-range)/(snd_radius/2.0f),exponent))*(snd_vol)/2;
			}
			
			if (vol_tmp<0) vol_tmp=0;


			if (vol_tmp>0||dsp.volume>0) {
				// Snaps a vanishing volume to exactly 0; the probability mode needs volume==0 to
				// allow a new draw.
				if (vol_tmp==0&&dsp.volume<1E-05) {
					dsp.volume=0;
				} else {
					dsp.volume = Mathf.Lerp(dsp.volume, vol_tmp, time/transition_time);		//interpolate smooth transisiton
				}
			}
		}

		//probability feature enabled			
		if (method==cType.S_Curve_Probability) {
			range = (int)Mathf.Abs(curr_loc-snd_loc);
			if (range<(-(PathScript.pointcount)/2)) range = range+PathScript.pointcount;
			else if (range>((PathScript.pointcount)/2)) range = (int)Mathf.Abs(range-PathScript.pointcount);

			//check for reset of randomness
			if (curr_loc!=old_loc&&range<=snd_radius) {
				time=0;
				// init keeps one random draw per approach, so the chance is decided once, not
				// every step.
				if (init==0) {
					init=1;
					rnd=Random.value;
				}
			}
			if (range>snd_radius&&dsp.volume==0) init=0;

			//only if probability succeeds
			if (rnd<=probability/100) {									//check probability
				if (range>(snd_radius/2)) {
					vol_tmp = (1-Mathf.Pow((range-snd_radius/2.0f)/(snd_radius/2.0f),exponent))*(snd_vol)/2;
				} else {
					vol_tmp = (snd_vol/2) + (Mathf.Pow((snd_radius/2.0f-range)/(snd_radius/2.0f),exponent))*(snd_vol)/2;
				}
				
				if (vol_tmp<0) vol_tmp=0;

				if (vol_tmp>0||dsp.volume>0) {
					if (vol_tmp==0&&dsp.volume<1E-05) {
						dsp.volume=0;
					} else {
						dsp.volume = Mathf.Lerp(dsp.volume, vol_tmp, time/transition_time);		//interpolate smooth transisiton
					}
				}
			}

			
		} else if (method==cType.Exponential) {
			range = (int)Mathf.Abs(curr_loc-snd_loc);
			if (range<(-(PathScript.pointcount)/2)) range = range+PathScript.pointcount;
			else if (range>((PathScript.pointcount)/2)) range = (int)Mathf.Abs(range-PathScript.pointcount);


			if (curr_loc!=old_loc&&range<=snd_radius) time=0;

			//calculate the next volume			
			vol_tmp = (1-Mathf.Pow(range/snd_radius, exponent))*snd_vol;
			if (vol_tmp<0) vol_tmp=0;
			// Within one point of the sound the full snd_vol is used whatever the curve gives.
			if (range<2) vol_tmp=snd_vol;

			if (vol_tmp>0||dsp.volume>0) {
				if (vol_tmp==0&&dsp.volume<1E-05) {
					dsp.volume=0;
				} else {
					// The easing span shrinks near the peak: with snd_vol 1 and transition_time
					// 20, a target of 1 gives 20×0.2 = 4 and a target of 0 gives 20.
					dsp.volume = Mathf.Lerp(dsp.volume, vol_tmp, time/(transition_time*(0.2f + 0.8f*(Mathf.Abs(snd_vol-vol_tmp)/snd_vol))));		//interpolate smooth transisiton
				}
			}

		} else if (method==cType.OneShot) {	//oneshot if function
			// Fires only on the step the camera arrives exactly at snd_loc, and not over a clip
			// still playing.
			if (curr_loc==snd_loc&&old_loc!=curr_loc) {
				if (!dsp.isPlaying) {
					dsp.volume = snd_vol;
					dsp.Play();
				}
			}
			
		} else if (method==cType.OneShot_Probability) {	//oneshot if function

			if (curr_loc==snd_loc&&old_loc!=curr_loc) {
				rnd=Random.value;
				if (rnd<=probability/100) {
					if (!dsp.isPlaying) {
						dsp.volume = snd_vol;
						dsp.Play();
					}
				}
			}
		} else if (method==cType.Linear) {
			range = (int)Mathf.Abs(curr_loc-snd_loc);
			if (range<(-(PathScript.pointcount)/2)) range = range+PathScript.pointcount;
			else if (range>((PathScript.pointcount)/2)) range = (int)Mathf.Abs(range-PathScript.pointcount);

			if (curr_loc!=old_loc&&range<=snd_radius) time=0;
			// Falls linearly from snd_vol at the sound to 0 at the radius; range 5 of radius 10
			// gives half.
			vol_tmp = (1-(range/snd_radius))*snd_vol;

			if (vol_tmp<0) vol_tmp=0;

			if (vol_tmp>0||dsp.volume>0) {
				if (vol_tmp==0&&dsp.volume<1E-05) {
					dsp.volume=0;
				} else {
					dsp.volume = Mathf.Lerp(dsp.volume, vol_tmp, time/(transition_time*(0.2f + 0.8f*(Mathf.Abs(snd_vol-vol_tmp)/snd_vol))));		//interpolate smooth transisiton
				}
			}
		}
		// time stops growing once it reaches transition_time, where Lerp's clamped fraction is 1
		// and the volume lands on its target.
		if (time<transition_time) time=time+Time.fixedDeltaTime;
		old_loc = curr_loc;
	}
	
	
	public void Awake () {
		CamObject = GameObject.Find ("TrackCam");
		PathScript = (PathFollow)CamObject.GetComponent("PathFollow");
	}

}
