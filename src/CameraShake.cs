/*
 * Shakes a camera by combining decaying sinusoidal shakes each frame. Shake queues a preset
 * ShakeElement, and every Update advances all active elements and multiplies their matrices. The
 * translation of that product then offsets camTransform and each registered extra camera from its
 * recorded rest position. Rest positions come from OnEnable, SetOriginalLocalPos or the AddCamera
 * calls, so they must be right before a shake starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform	camTransform;
	
	Vector3 originalPos;
	/// <summary>
	/// Product of all active shake matrices, rebuilt from identity every frame; only its
	/// translation column is used.
	/// </summary>
	Matrix4x4 mCamFXTrans = Matrix4x4.identity;
	List<ShakeElement> shake_list = new List<ShakeElement>();
	
	List<ExtraCamera> extra_camera_list = new List<ExtraCamera>();
	/// <summary>
	/// A camera that follows the main shake; UI cameras receive four times the offset.
	/// </summary>
	class ExtraCamera
	{
		public GameObject camera_object;
		public bool is_ui_camera;
		public Vector3 original_local_position;
	}

	void AddShake(ShakeElement elem)
	{
		shake_list.Add(elem);
	}

	void UpdateShake(float dt)
	{
		bool was_shaking = shake_list.Count > 0;
		mCamFXTrans = Matrix4x4.identity;
		// Walking backwards lets RemoveAt drop expired entries without skipping the next one; an
		// element that expires this frame still contributes its matrix once.
		for(int i = shake_list.Count - 1; i >= 0; --i)
		{
			shake_list[i].update(dt);
			Matrix4x4 trans = shake_list[i].getTrans();
			mCamFXTrans = mCamFXTrans * trans;
			
			if(shake_list[i].isExpired())
			{
				shake_list.RemoveAt(i);
			}
		}
		
		// Once the last shake has ended, the cameras go back to where they were.
		if(was_shaking)
		{
			Vector3 ofs = shake_list.Count > 0 ? (Vector3)mCamFXTrans.GetColumn(3) : Vector3.zero;
			
			camTransform.localPosition = originalPos + ofs;
			
			foreach(ExtraCamera ec in extra_camera_list)
			{
				Vector3 cam_ofs = ofs;
				if(ec.is_ui_camera)
				{
					// A main offset of 0.5 moves a UI camera by 2.
					cam_ofs = ofs * 4;
				}
				
				ec.camera_object.transform.localPosition = ec.original_local_position + cam_ofs;
			}
		}
	}
	
	void Awake()
	{
		if(camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	// Use this for initialization
	void OnEnable()
	{
		// Captured again on each enable, so a position changed while disabled becomes the new rest
		// point.
		originalPos = camTransform.localPosition;
	}

	public void SetOriginalLocalPos(Vector3 pos)
	{
		originalPos = pos;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateShake(Time.deltaTime);
	}
	
	public void AddCamera(GameObject camera)
	{
		ExtraCamera ec = new ExtraCamera();
		ec.camera_object = camera;
		ec.is_ui_camera = false;
		// The rest position is taken at registration; moving this camera later is overwritten
		// whenever a shake runs.
		ec.original_local_position = camera.transform.localPosition;
		
		extra_camera_list.Add(ec);
	}

	public void AddUICamera(GameObject ui_camera)
	{
		ExtraCamera ec = new ExtraCamera();
		ec.camera_object = ui_camera;
		ec.is_ui_camera = true;
		ec.original_local_position = ui_camera.transform.localPosition;
		
		extra_camera_list.Add(ec);
	}
	
	public void Shake()
	{		
		ShakeElement e = new ShakeElement();
		// Zero z amplitude means this preset never moves the camera along z.
		e.setAmplitude(new Vector3(3,3,0));
		e.setDuration(1.0f);
		e.setFalloff(10.0f);
		e.setFrequency(new Vector3(4,4,4));
		e.init();
		
		AddShake(e);
	}
	
	public void Shake(int index)
	{
		// Only index 0 has a preset, a gentler amplitude of 1.1; any other index adds nothing.
		switch(index)
		{		
			case 0:
			{
				ShakeElement e = new ShakeElement();
				e.setAmplitude(new Vector3(1.1f,1.1f,0));
				e.setDuration(1.0f);
				e.setFalloff(10.0f);
				e.setFrequency(new Vector3(4,4,4));
				e.init();
				
				AddShake(e);
				break;
			}
		};
	}
	 
	/// <summary>
	/// One shake: its amplitude decays over time under the falloff, and update builds a matrix
	/// whose translation oscillates on each axis.
	/// </summary>
	class ShakeElement
	{
		float mElapsedTime = 0.0f;
		Matrix4x4 mCamFXTrans = Matrix4x4.identity;
		
		float	mDuration = 1.0f;
		Vector3 mFreq = Vector3.zero;
		Vector3 mStartAmp = Vector3.zero;
		Vector3 mAmp = Vector3.zero;
		Vector3 mTimeOffset = Vector3.zero;
		
		float mFalloff = 10.0f;
		
		public Matrix4x4 getTrans()
		{
			return mCamFXTrans;
		}
		
		public bool isExpired()
		{
			return mElapsedTime >= mDuration;
		}
		
		public void setDuration(float duration)
		{
			mDuration = duration;
		}
		
		public void init()
		{
			mTimeOffset.x = 0;
			// Random phases on y and z keep those axes from moving in step with x, which always
			// starts at phase zero.
			mTimeOffset.y = Random.Range(0.0f,1.0f);
			mTimeOffset.z = Random.Range(0.0f,1.0f);
		}
		
		public void fadeAmplitude()
		{
			float ratio = mElapsedTime / mDuration;		
			if(ratio > 1.0f)
			{
				ratio = 1.0f;
			}
			
			// Inverse-square decay: with falloff 10, halfway through r = 1 + 0.5 * 10 = 6, so
			// amplitude is 1/36 of its start, and at the end it is 1/121. The clamp holds it at
			// 1/121 past the duration.
			float r = 1.0f + ratio * mFalloff;
			r = 1.0f / (r * r);
			
			mAmp = mStartAmp * r;
		}
		
		public void setFalloff(float falloff)
		{
			mFalloff = falloff;
		}
		
		public void setFrequency(Vector3 freq)
		{
			mFreq = freq;
		}
		
		public void setAmplitude(Vector3 amp)
		{
			mStartAmp = amp;
		}
		
		public void update(float dt)
		{
			mElapsedTime += dt;
			
			fadeAmplitude();
			
			Vector3 euler_angle;
			// Each axis is a sine with amplitude mAmp and mFreq cycles per second; at frequency 4
			// one cycle takes 0.25 s.
			euler_angle.x = mAmp.x * Mathf.Sin(2.0f * Mathf.PI * (mTimeOffset.x + mElapsedTime) * mFreq.x);
			euler_angle.y = mAmp.y * Mathf.Sin(2.0f * Mathf.PI * (mTimeOffset.y + mElapsedTime) * mFreq.y);
			euler_angle.z = mAmp.z * Mathf.Sin(2.0f * Mathf.PI * (mTimeOffset.z + mElapsedTime) * mFreq.z);
			
			Vector3 euler_rad;
			euler_rad.x = euler_angle.x * 10 * Mathf.PI / 180;
			euler_rad.y = euler_angle.y * 10 * Mathf.PI / 180;
			euler_rad.z = euler_angle.z * 10 * Mathf.PI / 180;
			
			Quaternion quat = Quaternion.Euler(euler_rad);
			
			// The sine values become the translation that UpdateShake reads from column 3; the
			// rotation goes into the same matrix.
			mCamFXTrans.SetTRS(euler_angle, quat, Vector3.one);
		}
	}
}
