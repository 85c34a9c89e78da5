/*
 * Lets a two-page strip be dragged sideways and snapped to a page. While the pointer is held,
 * Update pulls the strip toward its press-time position plus the pointer's horizontal offset and
 * keeps its x within -700 to 0. On release, a drag of more than 30 pixels moves one page, and
 * ChangeIndex tweens to x 0 or -666. The same method updates the page toggles and the static
 * ChoseSceneMenu.selectindex. The canmove flag is cleared on release and set again only when the
 * tween completes, so input is ignored until the snap finishes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ChooseMenuContent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public RectTransform rect;
	public bool clicking;
	public Vector2 InitPos;
	public Vector2 downpos;
	public Vector2 truepos;
	public float xoffset;
	public int sceneindex;
	public bool canmove = true;
	public List<Toggle> togglelist;
	public Tween tweener;
	private void Awake()
	{
		this.xoffset = 0f;
		this.sceneindex = 0;
		this.rect = GetComponent<RectTransform>();
		this.InitPos = this.rect.anchoredPosition;
	}
	private void Update()
	{
		if (this.clicking && this.canmove)
		{
			this.truepos = Input.mousePosition;
			this.xoffset = this.truepos.x - this.downpos.x;
			Vector2 to = this.InitPos + new Vector2(this.xoffset, 0f);
			// Lerp by deltaTime times 10 moves part of the remaining distance each frame; at 60
			// frames a second that is about a sixth.
			this.rect.anchoredPosition = Vector2.Lerp(this.rect.anchoredPosition, to, Time.deltaTime * 10f);
			if (this.rect.anchoredPosition.x > 0f)
			{
				this.rect.anchoredPosition = Vector2.zero;
			}
			if (this.rect.anchoredPosition.x < -700f)
			{
				this.rect.anchoredPosition = new Vector2(-700f, 0f);
			}
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		if (this.canmove)
		{
			// Stops a tween still running from a ChangeIndex call, so it does not pull against the
			// drag.
			this.tweener.Kill(false);
			this.InitPos = this.rect.anchoredPosition;
			this.xoffset = 0f;
			this.clicking = true;
			this.downpos = Input.mousePosition;
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (this.canmove)
		{
			this.canmove = false;
			this.clicking = false;
			// A drag to the left is a negative offset and moves to the next page; a move of 30
			// pixels or less keeps the current page.
			if (this.xoffset < -30f)
			{
				this.sceneindex++;
			}
			else if (this.xoffset > 30f)
			{
				this.sceneindex--;
			}
			this.sceneindex = Mathf.Clamp(this.sceneindex, 0, 1);
			this.ChangeIndex(this.sceneindex, true);
		}
	}
	public void ChangeIndex(int index, bool fromthis = true)
	{
		// Any index is forced to 0 or 1, and togglelist is indexed by it, so that list needs at
		// least two entries.
		this.sceneindex = Mathf.Clamp(index, 0, 1);
		switch (this.sceneindex)
		{
		case 0:
			this.tweener = this.rect.DOAnchorPos(Vector2.zero, 0.2f, false).OnComplete(delegate
			{
				this.canmove = true;
			});
			break;
		case 1:
			this.tweener = this.rect.DOAnchorPos(new Vector2(-666f, 0f), 0.2f, false).OnComplete(delegate
			{
				this.canmove = true;
			});
			break;
		}
		// Toggles are set only when fromthis is true; with false the strip and selectindex still
		// change.
		if (fromthis)
		{
			this.togglelist[this.sceneindex].isOn = true;
		}
		ChoseSceneMenu.selectindex = this.sceneindex;
	}
}
