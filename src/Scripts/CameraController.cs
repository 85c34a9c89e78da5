/*
 * Drives the fight camera, easing it toward a point above either fighter's head and looking at it,
 * or back to its starting pose, and shaking it when HitMoveCamera is called. Start records offsets
 * from the initial layout and Update lerps on every frame, but the shake tween suspends the
 * return-to-rest lerp while it plays.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private void Awake()
	{
		// Exposes this instance as a static singleton and routes the hitmovecamera delegate to
		// HitMoveCamera so other code can invoke it.
		_instance = this;
		this.hitmovecamera += this.HitMoveCamera;
	}

	private void Start()
	{
		this.offset = transform.position - this.leftHead.position;
		// The offsets are captured once from the starting placement; the two head offsets sit 8
		// units higher than the plain offset.
		this.playerheadoffset = transform.position + new Vector3(0f, 8f, 0f) - this.leftHead.position;
		this.enemyheadoffset = transform.position + new Vector3(0f, 8f, 0f) - this.rightHead.position;
		this.initeul = transform.localEulerAngles;
	}

	private void Update()
	{
		if (this.canmove)
		{
			if (this.lookatplayer)
			{
				// The target is (offset + head) * distance, so distance scales the whole world
				// position about the origin and not just the offset; at the default value of 1 the
				// target is simply head plus offset.
				transform.position = Vector3.Lerp(transform.position, (this.playerheadoffset + this.leftHead.position) * this.distance, Time.deltaTime * this.lerpspeed);
				transform.LookAt(this.leftHead.position);
				return;
			}
			transform.position = Vector3.Lerp(transform.position, (this.enemyheadoffset + this.rightHead.position) * this.distance, Time.deltaTime * this.lerpspeed);
			transform.LookAt(this.rightHead.position);
			return;
		}
		else
		{
			// While a shake tween plays, position and rotation are left alone so the lerp does not
			// fight the shake.
			if (!this.isplaycameratween)
			{
				transform.position = Vector3.Lerp(transform.position, (this.offset + this.leftHead.position) * this.distance, Time.deltaTime * this.lerpspeed);
				transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, this.initeul, Time.deltaTime * this.lerpspeed);
				return;
			}
			return;
		}
	}

	public void HitMoveCamera(bool isplayer)
	{
		// Killing the previous tween first stops shakes from stacking; the completion callback
		// then clears isplaycameratween.
		this.tweener.Kill(false);
		this.isplaycameratween = true;
		this.tweener = transform.DOShakePosition(0.1f, 1.5f, 10, 90f, false, true).OnComplete(delegate
		{
			this.isplaycameratween = false;
		});
	}

	public void OnComplete()
	{
		this.isplaycameratween = false;
	}

	public void CameraMoveToFalse()
	{
		this.canmove = false;
		transform.localEulerAngles = this.initeul;
	}

	
	public static CameraController _instance;

	
	[Range(0.1f, 1f)]
	public float distance = 1f;

	
	public float lerpspeed = 5f;

	
	public Transform player;

	
	public Tween tweener;

	
	public HitMoveCameraDelegate hitmovecamera;

	
	public bool lookatplayer;

	
	public bool canmove;

	
	public Transform leftHead;

	
	public Transform rightHead;

	
	public Vector3 offset;

	
	public Vector3 playerheadoffset;

	
	public Vector3 enemyheadoffset;

	
	public Vector3 initeul;

	
	public DOTweenAnimation anim;

	
	public bool isplaycameratween;

	public delegate void HitMoveCameraDelegate(bool isplayer);
}
