/*
 * Moves its object along a closed path built from a mesh whose vertices come in pairs: each pair's
 * midpoint is one path point, and each pair's averaged normal sets the up direction there. Awake
 * builds the points and the midpoints between neighbours, and each segment is a quadratic Bezier
 * curve from one midpoint, bent toward the shared path point, to the next midpoint. The Start
 * coroutine places and aims the object every frame from count (the segment index) and t (the
 * progress within it), and adds small sinusoidal sway. It advances through GetNextPoint, which
 * calls CheckPoints and then ComputePoints to refresh the segment's control points. Update turns
 * the up and down keys into a smoothed moveSpeed whose sign sets the travel direction, reversing
 * in place when the sign flips.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Path Follow")]
public class PathFollow : MonoBehaviour
{
	public GameObject path;

	public GameObject spotLight;

	public float moveSpeed;

	public Direction direction;

	public bool movementOnly;

	public bool loop = false;

	private bool doLoop;

	public int startpoint;

	public int endpoint;

	public bool easeIn;

	public bool easeOut;

	public Transform objectToTrack;

	public float max_speed;

	public float smoothstep_speed;

	public float cam_offset_back;

	public float cam_offset_up;

	public float cam_oscil_jitter_divisor;

	public float cam_translate_jitter_divisor;

	public int cam_translate_rate;

	private Vector3 currentPoint;

	private Vector3 nextPoint;

	private Vector3 nextnextPoint;

	private Vector3 bezPoint;

	private Vector3 nextBezPoint;

	private Vector3 currentNormal;

	private Vector3 nextNormal;

	private Vector3 bezNormal;

	private Vector3 currentRotation;

	private Vector3 nextRotation;

	private Vector3 bezRotation;

	/// <summary>
	/// World-space path points, each the midpoint of one mesh vertex pair; pathNormal holds the
	/// matching normalized normals.
	/// </summary>
	private Vector3[] pathPoint;

	/// <summary>
	/// Midpoint between point i and point i+1, wrapping past the last point; consecutive curve
	/// segments meet at these midpoints.
	/// </summary>
	private Vector3[] fPathBezierPoint;

	private Vector3[] bPathBezierPoint;

	private Vector3[] pathNormal;

	private Vector3[] fPathBezierNormal;

	private Vector3[] bPathBezierNormal;

	public int dir;

	public int pointcount;

	private Quaternion originalRotation;

	/// <summary>
	/// Index of the current segment; together with t in [0, 1) it fixes the position on the path.
	/// </summary>
	public int count;

	public int soundCount;

	public float t;

	/// <summary>
	/// Segment index where travel stops when loop is off: pointcount - endpoint going forward and
	/// endpoint going backward; with 320 points and endpoint 3, forward travel stops at 317.
	/// </summary>
	public int relativeEndPoint;

	public int manual_dir;

	public float manual_t;

	public float oldMoveSpeed;

	public Vector3[] pathVertex;

	public Vector3[] pathNormals;

	public Vector3 backwards_bezPoint;

	public Vector3 backwards_nextnextPoint;

	public Vector3 backwards_nextBezPoint;

	public PathFollow()
	{
		this.moveSpeed = 0.5f;
		this.direction = Direction.Forward;
		this.movementOnly = false;
		this.loop = false;
		this.startpoint = 0;
		this.endpoint = 3;
		this.easeIn = false;
		this.easeOut = false;
		this.max_speed = 3f;
		this.smoothstep_speed = 5f;
		this.cam_offset_back = 3f;
		this.cam_offset_up = 0.4f;
		this.cam_oscil_jitter_divisor = 50f;
		this.cam_translate_jitter_divisor = 10f;
		this.cam_translate_rate = 300;
		this.dir = 1;
		this.t = 0f;
		this.relativeEndPoint = 0;
		this.manual_dir = 0;
		this.manual_t = 0f;
		this.oldMoveSpeed = 0f;
	}

	public void Awake()
	{
		this.originalRotation = base.transform.rotation;
		Mesh mesh = ((MeshFilter)this.path.GetComponent(typeof(MeshFilter))).sharedMesh;
		// Vertices are read two at a time, so an odd last vertex is ignored; for example, 641
		// vertices give 320 points.
		this.pointcount = mesh.vertexCount / 2;
		this.pathVertex = mesh.vertices;
		this.pathNormals = mesh.normals;
		this.pathPoint = new Vector3[this.pointcount];
		Matrix4x4 localToWorldMatrix = this.path.transform.localToWorldMatrix;
		for (int i = 0; i < this.pointcount * 2; i += 2)
		{
			this.pathPoint[i / 2] = localToWorldMatrix.MultiplyPoint3x4(Vector3.Lerp(this.pathVertex[i], this.pathVertex[i + 1], 0.5f));
		}
		this.pathNormal = new Vector3[this.pointcount];
		for (int i = 0; i < this.pointcount * 2; i += 2)
		{
			this.pathNormal[i / 2] = localToWorldMatrix.MultiplyVector(Vector3.Lerp(this.pathNormals[i], this.pathNormals[i + 1], 0.5f)).normalized;
		}
		this.fPathBezierPoint = new Vector3[this.pointcount];
		this.fPathBezierNormal = new Vector3[this.pointcount];
		this.bPathBezierPoint = new Vector3[this.pointcount];
		this.bPathBezierNormal = new Vector3[this.pointcount];
		// ComputePoints reads only the forward arrays, so they are filled for either starting
		// direction; the backward arrays only for a Backward start.
		for (int i = 0; i < this.pointcount; i++)
		{
			this.fPathBezierPoint[i] = Vector3.Lerp(this.pathPoint[i], this.pathPoint[(i + 1 != this.pointcount) ? (i + 1) : 0], 0.5f);
			this.fPathBezierNormal[i] = Vector3.Lerp(this.pathNormal[i], this.pathNormal[(i + 1 != this.pointcount) ? (i + 1) : 0], 0.5f);
		}
		if (this.direction == Direction.Backward)
		{
			for (int i = 0; i < this.pointcount; i++)
			{
				this.bPathBezierPoint[i] = Vector3.Lerp(this.pathPoint[i], this.pathPoint[(i - 1 != -1) ? (i - 1) : (this.pointcount - 1)], 0.5f);
				this.bPathBezierNormal[i] = Vector3.Lerp(this.pathNormal[i], this.pathNormal[(i - 1 != -1) ? (i - 1) : (this.pointcount - 1)], 0.5f);
			}
		}
		this.dir = (this.direction == Direction.Forward) ? 1 : -1;
		// Integer Random.Range excludes its maximum, so a zero startpoint begins from a random
		// count in [0, pointcount); a nonzero startpoint puts count one step behind it, so the
		// GetNextPoint call below lands exactly on startpoint.
		this.count = UnityEngine.Random.Range(0, this.pointcount);
		this.startpoint = Mathf.Clamp(this.startpoint, 0, this.pointcount - 1);
		if (this.startpoint != 0)
		{
			this.count = this.startpoint - this.dir;
		}
		this.soundCount = this.count;
		this.endpoint = Mathf.Clamp(this.endpoint, 0, this.pointcount - 1);
		this.GetNextPoint();
	}

	public void Update()
	{
		// A press of up or down starts a new ramp from the current speed; pressing both keys in
		// the same frame is ignored, and releasing either key ramps the speed toward zero.
		if (Input.GetKeyDown("up") && !Input.GetKeyDown("down"))
		{
			this.manual_dir = 1;
			this.manual_t = 0f;
			this.oldMoveSpeed = this.moveSpeed;
		}
		if (Input.GetKeyDown("down") && !Input.GetKeyDown("up"))
		{
			this.manual_dir = -1;
			this.manual_t = 0f;
			this.oldMoveSpeed = this.moveSpeed;
		}
		if (Input.GetKeyUp("up") || Input.GetKeyUp("down"))
		{
			this.manual_dir = 0;
			this.manual_t = 0f;
			this.oldMoveSpeed = this.moveSpeed;
		}
		// manual_t runs up to smoothstep_speed seconds, and SmoothStep clamps the fraction, so the
		// speed settles on its target; starting at 0.5 with up held, after 2.5 s of the default 5
		// the fraction is 0.5 and moveSpeed is 1.75.
		if (this.manual_t < this.smoothstep_speed)
		{
			this.manual_t += Time.deltaTime;
		}
		if (this.manual_dir == 1 && this.moveSpeed < this.max_speed)
		{
			this.moveSpeed = Mathf.SmoothStep(this.oldMoveSpeed, this.max_speed, this.manual_t / this.smoothstep_speed);
		}
		if (this.manual_dir == 0 && this.moveSpeed != 0f)
		{
			this.moveSpeed = Mathf.SmoothStep(this.oldMoveSpeed, 0f, this.manual_t / this.smoothstep_speed);
		}
		if (this.manual_dir == -1 && this.moveSpeed > -this.max_speed)
		{
			this.moveSpeed = Mathf.SmoothStep(this.oldMoveSpeed, -this.max_speed, this.manual_t / this.smoothstep_speed);
		}
		// When the speed changes sign, the same segment is expressed in the new direction: forward
		// segment c (midpoint c to midpoint c+1, via point c+1) is backward segment c+1, so count
		// gains 2, GetNextPoint takes 1 back, and t becomes 1 - t to keep the position.
		if (this.moveSpeed < 0f && this.direction == Direction.Forward)
		{
			this.dir = -1;
			this.count += 2;
			// Because this uses >, count may equal pointcount here; GetNextPoint then steps it
			// back to pointcount - 1.
			while (this.count > this.pointcount)
			{
				this.count -= this.pointcount;
			}
			this.t = 1f - this.t;
			this.relativeEndPoint = this.endpoint;
			this.direction = Direction.Backward;
			this.GetNextPoint();
		}
		else if (this.moveSpeed > 0f && this.direction == Direction.Backward)
		{
			// This is the inverse case: backward segment c is forward segment c - 1, reached by
			// subtracting 2 here and letting GetNextPoint add 1.
			this.dir = 1;
			this.count -= 2;
			while (this.count < 0)
			{
				this.count += this.pointcount;
			}
			this.t = 1f - this.t;
			this.relativeEndPoint = this.pointcount - this.endpoint;
			this.direction = Direction.Forward;
			this.GetNextPoint();
		}
	}

	/// <summary>
	/// Runs once per frame until doLoop clears, and relies on Awake having already filled the
	/// segment fields through GetNextPoint.
	/// </summary>
	public IEnumerator Start()
	{
		this.relativeEndPoint = this.pointcount - this.endpoint;
		if (this.dir == -1)
		{
			this.relativeEndPoint = this.endpoint;
		}
		int startCount = this.count;
		bool easing = false;
		float easeProgress = 0f;
		this.doLoop = true;
		this.t = 0f;
		float oscillationTime = 0f;
		float translateTime = 0f;
		while (this.doLoop)
		{
			this.transform.position = this.GetBezierPoint(this.currentPoint, this.nextPoint, this.bezPoint, this.t);
			// The vertical bob has a 20 s period and an amplitude of 1/cam_oscil_jitter_divisor
			// (0.02 by default); the bob and the back and up offsets use the axes left from the
			// previous frame, since rotation is set only below.
			oscillationTime += Time.deltaTime;
			if (oscillationTime > 20f)
			{
				oscillationTime %= 20f;
			}
			this.transform.position += this.transform.up * (Mathf.Sin(oscillationTime / 20f * Mathf.PI * 2f) / this.cam_oscil_jitter_divisor) - this.transform.forward * this.cam_offset_back + this.transform.up * this.cam_offset_up;
			translateTime += Time.deltaTime;
			// The sideways sway has a period of cam_translate_rate seconds; this first term, at a
			// quarter of the later term's amplitude, uses the previous frame's right axis.
			if (translateTime > this.cam_translate_rate)
			{
				translateTime %= this.cam_translate_rate;
			}
			this.transform.position += this.transform.right * (Mathf.Sin(translateTime / this.cam_translate_rate * Mathf.PI * 2f) / (this.cam_translate_jitter_divisor * 4f));
			if (this.dir == 1)
			{
				// Up follows the interpolated path normal; going backward, the normal curve runs
				// from midpoint count-1 to midpoint count, opposite to travel, so it is sampled at
				// 1 - t.
				this.transform.rotation = Quaternion.FromToRotation(Vector3.up, this.GetBezierPoint(this.currentNormal, this.nextNormal, this.bezNormal, this.t));
			}
			else
			{
				this.transform.rotation = Quaternion.FromToRotation(Vector3.up, this.GetBezierPoint(this.currentNormal, this.nextNormal, this.bezNormal, 1f - this.t));
			}
			// The look target lies one segment further in increasing index order; after a
			// reversal, the backward fields at 1 - t give the same target that forward travel
			// gave, so the camera keeps facing the same way.
			if (this.dir == 1)
			{
				this.transform.LookAt(this.GetBezierPoint(this.bezPoint, this.nextnextPoint, this.nextBezPoint, this.t), this.transform.TransformDirection(0f, 1f, 0f));
			}
			else
			{
				this.transform.LookAt(this.GetBezierPoint(this.backwards_bezPoint, this.backwards_nextnextPoint, this.backwards_nextBezPoint, 1f - this.t), this.transform.TransformDirection(0f, 1f, 0f));
			}
			this.transform.position += this.transform.right * (Mathf.Sin(translateTime / this.cam_translate_rate * Mathf.PI * 2f) / this.cam_translate_jitter_divisor);
			// Roll swings up to 10/cam_translate_jitter_divisor degrees (1 degree by default) in
			// step with the sideways sway.
			this.transform.Rotate(0f, 0f, Mathf.Sin(translateTime / this.cam_translate_rate * Mathf.PI * 2f) / (this.cam_translate_jitter_divisor / 10f));
			// A tracked object overrides the path-based aim but not the position.
			if (this.objectToTrack)
			{
				this.transform.LookAt(this.objectToTrack);
			}
			yield return null;
			// Easing applies only without loop: ease-in on the first segment and ease-out on the
			// segment just before the stop point.
			if (!this.loop)
			{
				if (this.easeIn && this.count == startCount)
				{
					easing = true;
				}
				if (this.easeOut && this.count == this.relativeEndPoint - this.dir)
				{
					easing = true;
				}
			}
			if (!easing)
			{
				// t advances by the speed's magnitude because dir already carries the direction;
				// at 0.5, one segment takes 2 s.
				this.t += Mathf.Abs(this.moveSpeed) * Time.deltaTime;
			}
			else
			{
				// In ease-in, easeProgress climbs at half the normal rate and t = 1 - sin((1 -
				// p)·π/2), which starts slowly and reaches 1 with p; in ease-out, easeProgress
				// counts down from its current value, and the loop ends once it drops below zero.
				// Lerp clamps, so t stays within [0, 1].
				float easeFactor;
				if (this.count == startCount)
				{
					easeProgress += 0.5f * Time.deltaTime * Mathf.Abs(this.moveSpeed);
					easeFactor = 1f - Mathf.Sin((1f - easeProgress) * Mathf.PI * 0.5f);
					this.t = Mathf.Lerp(0f, 1f, easeFactor);
				}
				else
				{
					easeProgress -= 0.5f * Time.deltaTime * Mathf.Abs(this.moveSpeed);
					easeFactor = 1f - Mathf.Sin((1f - easeProgress) * Mathf.PI * 0.5f);
					this.t = Mathf.Lerp(1f, 0f, easeFactor);
				}
				if (this.t >= 1f)
				{
					easing = false;
				}
				if (easeProgress < 0f)
				{
					this.doLoop = false;
				}
			}
			// The remainder is kept so speed carries across the boundary, but only one segment is
			// advanced per frame.
			if (this.t >= 1f)
			{
				this.t %= 1f;
				this.GetNextPoint();
			}
			if (!this.loop && this.count == this.relativeEndPoint)
			{
				this.doLoop = false;
			}
		}
	}

	/// <summary>
	/// Quadratic Bezier with p1 as start, p2 as control and p3 as end; at t = 0.5 it returns
	/// 0.25·p1 + 0.5·p2 + 0.25·p3.
	/// </summary>
	public Vector3 GetBezierPoint(Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		return new Vector3(p1.x * (1f - t) * (1f - t) + 2f * p2.x * (1f - t) * t + p3.x * t * t, p1.y * (1f - t) * (1f - t) + 2f * p2.y * (1f - t) * t + p3.y * t * t, p1.z * (1f - t) * (1f - t) + 2f * p2.z * (1f - t) * t + p3.z * t * t);
	}

	/// <summary>
	/// Steps one segment in the travel direction and refreshes everything that depends on count.
	/// </summary>
	public void GetNextPoint()
	{
		this.count += this.dir;
		this.soundCount += this.dir;
		if (this.soundCount < 0)
		{
			this.soundCount += this.pointcount;
		}
		else if (this.soundCount >= this.pointcount)
		{
			this.soundCount -= this.pointcount;
		}
		this.CheckPoints();
		this.ComputePoints();
		this.spotLight.transform.localRotation = Quaternion.identity;
		// The spotlight pitch is reset on each step and then set from count: it tilts linearly
		// down to -7 degrees at count 170 and back up by 7 degrees over the next 150, so count 85
		// gives -3.5.
		if (this.count < 170)
		{
			this.spotLight.transform.Rotate(this.count / 170f * -7f, 0f, 0f);
		}
		else
		{
			this.spotLight.transform.Rotate(-7f + (this.count - 170f) / 150f * 7f, 0f, 0f);
		}
	}

	/// <summary>
	/// Wraps count at either end of the path; GetNextPoint moves count one step at a time, so
	/// equality checks are enough, and crossing the seam also ends travel when loop is off.
	/// </summary>
	public void CheckPoints()
	{
		if (this.count == this.pointcount)
		{
			this.count = 0;
			if (!this.loop)
			{
				this.doLoop = false;
			}
		}
		if (this.count == -1)
		{
			this.count = this.pointcount - 1;
			if (!this.loop)
			{
				this.doLoop = false;
			}
		}
	}

	public void ComputePoints()
	{
		// nextIndex and nextNextIndex are one and two steps ahead in the travel direction.
		// backwardsNextIndex and backwardsNextNextIndex are the backward counterparts, offset by
		// one more because the midpoints sit after each point.
		int nextIndex = this.count + this.dir;
		int nextNextIndex = this.count + 2 * this.dir;
		// Each while loop brings its index into [0, pointcount); with 10 points, count 0 and dir
		// -1, nextIndex becomes 9.
		while (nextIndex < 0)
		{
			nextIndex += this.pointcount;
		}
		while (nextIndex >= this.pointcount)
		{
			nextIndex -= this.pointcount;
		}
		while (nextNextIndex < 0)
		{
			nextNextIndex += this.pointcount;
		}
		while (nextNextIndex >= this.pointcount)
		{
			nextNextIndex -= this.pointcount;
		}
		int backwardsNextIndex = this.count - this.dir - 1;
		int backwardsNextNextIndex = this.count - 2 * this.dir - 1;
		while (backwardsNextIndex < 0)
		{
			backwardsNextIndex += this.pointcount;
		}
		while (backwardsNextIndex >= this.pointcount)
		{
			backwardsNextIndex -= this.pointcount;
		}
		while (backwardsNextNextIndex < 0)
		{
			backwardsNextNextIndex += this.pointcount;
		}
		while (backwardsNextNextIndex >= this.pointcount)
		{
			backwardsNextNextIndex -= this.pointcount;
		}
		// A segment always starts at the midpoint after count; going forward it bends toward point
		// count+1 and ends at midpoint count+1, and going backward it bends toward point count and
		// ends at midpoint count-1.
		this.currentPoint = this.fPathBezierPoint[this.count];
		if (this.dir == 1)
		{
			this.nextPoint = this.pathPoint[nextIndex];
		}
		else
		{
			this.nextPoint = this.pathPoint[backwardsNextIndex];
		}
		this.bezPoint = this.fPathBezierPoint[nextIndex];
		this.nextnextPoint = this.pathPoint[nextNextIndex];
		this.nextBezPoint = this.fPathBezierPoint[nextNextIndex];
		this.backwards_bezPoint = this.fPathBezierPoint[backwardsNextIndex];
		this.backwards_nextnextPoint = this.pathPoint[backwardsNextNextIndex];
		this.backwards_nextBezPoint = this.fPathBezierPoint[backwardsNextNextIndex];
		if (this.dir == 1)
		{
			this.currentNormal = this.fPathBezierNormal[this.count];
			this.nextNormal = this.pathNormal[nextIndex];
			this.bezNormal = this.fPathBezierNormal[nextIndex];
		}
		else
		{
			int previousIndex = this.count - 1;
			while (previousIndex < 0)
			{
				previousIndex += this.pointcount;
			}
			this.currentNormal = this.fPathBezierNormal[previousIndex];
			this.nextNormal = this.pathNormal[backwardsNextIndex];
			this.bezNormal = this.fPathBezierNormal[backwardsNextIndex];
		}
	}

	public void Main()
	{
	}
}
