/*
 * Shows and hides two bars by playing their position tweens forward or backward. A four-value
 * state ignores repeated calls; the top tween's finish callback records the end, and hiding
 * deactivates the object.
 */
using UnityEngine;

public class UIBlackBars : MonoBehaviour 
{
	public TweenPosition tweenBottomBar;
	public TweenPosition tweenTopBar;
	
	public IAction actionToPlayOnShow;
	public IAction actionToPlayOnHide;
	
	protected BarsState barsState;
	
	protected enum BarsState
	{
		Hidden,
		Shown,
		Hidding,
		Showing,
	};
	
	public void Show()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		if (barsState == BarsState.Shown || barsState == BarsState.Showing)
		{
			return;
		}
		barsState = BarsState.Showing;
		
		if (tweenBottomBar != null)
		{
			tweenBottomBar.Play(true);
			// Show and Hide each set this callback, so the top tween reports whichever motion ran
			// last.
			tweenTopBar.eventReceiver = gameObject;
			tweenTopBar.callWhenFinished = "BarsShown";
		}
		if (tweenTopBar != null)
		{			
			tweenTopBar.Play(true);
		}
		
		if (actionToPlayOnShow != null)
		{
			actionToPlayOnShow.Act(gameObject);
		}
	}
	
	public void Hide()
	{
		if (barsState == BarsState.Hidding || barsState == BarsState.Hidden)
		{
			return;
		}
		barsState = BarsState.Hidding;
		
		if (tweenBottomBar != null)
		{
			tweenBottomBar.Play(false);
			tweenTopBar.eventReceiver = gameObject;
			tweenTopBar.callWhenFinished = "BarsHidden";
		}
		
		if (tweenTopBar != null)
		{			
			tweenTopBar.Play(false);
		}
	}
	
	protected virtual void BarsHidden()
	{
		gameObject.SetActive(false);
		barsState = BarsState.Hidden;
	}
	
	protected virtual void BarsShown()
	{
		barsState = BarsState.Shown;
	}
	
	/// <summary>
	/// Cleared in OnDestroy only while it still points here, so an older instance never clears a
	/// newer one.
	/// </summary>
	protected static UIBlackBars currentBlackBars;
	
	void Start()
	{
		currentBlackBars = this;
		
		// If the bottom tween's target equals the top tween's position, the state is Shown, or
		// Hidding while tweening; otherwise it is Hidden, or Showing.
		if (tweenBottomBar.to == tweenTopBar.position)
		{
			if (tweenBottomBar.enabled)
			{
				barsState = BarsState.Hidding;
			}
			else
			{
				barsState = BarsState.Shown;
			}
		}
		else
		{
			if (tweenBottomBar.enabled)
			{
				barsState = BarsState.Showing;
			}
			else
			{
				barsState = BarsState.Hidden;
			}
		}
	}
	
	void OnDestroy()
	{
		if (currentBlackBars == this)
		{
			currentBlackBars = null;
		}
	}
	
	public static void ShowBars()
	{
		if (currentBlackBars != null)
		{
			currentBlackBars.Show();
		}
	}
	
	public static void HideBars()
	{
		if (currentBlackBars != null)
		{
			currentBlackBars.Hide();
		}
	}
}
