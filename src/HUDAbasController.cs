/*
 * Animates slide-out drawers for the tab buttons found among its children, together with a shared
 * background. onClickCamera sets the pressed look of each button and chooses a state. Clicking the
 * open tab again closes everything. Any other click slides all drawers left to -1920, deactivates
 * them, then activates the clicked drawer and slides it in to 0. Update moves pieces by 3000 units
 * per second according to the state.
 */
using UnityEngine;

public class HUDAbasController : MonoBehaviour 
{
	HUDButtonAba[] lst;
	public RectTransform bkg;

	HUDButtonAba lastClicked;

	/// <summary>
	/// The default state is 0, so at start everything slides closed.
	/// </summary>
	const int STATE_CLOSE_ALL = 0;
	const int STATE_CLOSE_RECENT = 1;
	const int STATE_SHOW_NEXT = 2;
	int state;

	public HUDCameraSet[] hudCam;

	void Start()
	{
		lst = transform.GetComponentsInChildren<HUDButtonAba> ();
	}

	void Update()
	{
		//animation logic
		float mod = 3000 * Time.deltaTime;
		switch(state)
		{
		case STATE_CLOSE_ALL:
			for(int i = 0; i < lst.Length; i++)
			{
				if(lst[i].gaveta.anchoredPosition.x > -1920)
				{	
					lst[i].gaveta.anchoredPosition = new Vector2(lst[i].gaveta.anchoredPosition.x - mod, lst[i].gaveta.anchoredPosition.y);
				}
				else
				{
					// Snapping also copies the background's y, so drawers and background share a
					// row.
					lst[i].gaveta.anchoredPosition = new Vector2(-1920, bkg.anchoredPosition.y);
				}
			}

			//animar o mesmo no background
			if(bkg.anchoredPosition.x > -1920)
			{
				bkg.anchoredPosition = new Vector2(bkg.anchoredPosition.x - mod, bkg.anchoredPosition.y);
			}
			else
			{
				bkg.anchoredPosition = new Vector2(-1920, bkg.anchoredPosition.y);
			}

			break;

		case STATE_CLOSE_RECENT:
			// Stays true while any drawer is still moving. Once all reach -1920, they are
			// deactivated and the clicked one is shown next.
			bool canContinue = false;
			for(int i = 0; i < lst.Length; i++)
			{
				if(lst[i].gaveta.anchoredPosition.x > -1920)
				{	
					lst[i].gaveta.anchoredPosition = new Vector2(lst[i].gaveta.anchoredPosition.x - mod, lst[i].gaveta.anchoredPosition.y);
					canContinue = true;
				}
				else
				{
					lst[i].gaveta.anchoredPosition = new Vector2(-1920, bkg.anchoredPosition.y);
				}
			}

			//animar o mesmo no background
			if(bkg.anchoredPosition.x > -1920)
			{
				bkg.anchoredPosition = new Vector2(bkg.anchoredPosition.x - mod, bkg.anchoredPosition.y);
			}
			else
			{
				bkg.anchoredPosition = new Vector2(-1920, bkg.anchoredPosition.y);
			}

				if(!canContinue)
			{
				for(int i = 0 ; i < lst.Length; i++)
				{
					lst[i].gaveta.gameObject.SetActive(false);
				}
					
				changeState(STATE_SHOW_NEXT);
			}
			break;

		case STATE_SHOW_NEXT:

			for(int i = 0; i < lst.Length; i++)
			{
				// Only the last clicked drawer animates. The others are placed at 0, but
				// CLOSE_RECENT left them inactive.
				if(lst[i].id == lastClicked.id)
				{
					if(lst[i].gaveta.anchoredPosition.x < 0)
					{
						lst[i].gaveta.anchoredPosition = new Vector2(lst[i].gaveta.anchoredPosition.x + mod, lst[i].gaveta.anchoredPosition.y);
					}
					else
					{
						lst[i].gaveta.anchoredPosition = new Vector2(0, bkg.anchoredPosition.y);
					}
				}
				else
				{
					lst[i].gaveta.anchoredPosition = new Vector2(0, bkg.anchoredPosition.y);
				}
			}

			//animar o mesmo no background
			if(bkg.anchoredPosition.x < 0)
			{
				bkg.anchoredPosition = new Vector2(bkg.anchoredPosition.x + mod, bkg.anchoredPosition.y);
			}
			else
			{
				bkg.anchoredPosition = new Vector2(0, bkg.anchoredPosition.y);
			}
			break;
		}
	}

	/// <summary>
	/// Entering SHOW_NEXT reactivates the last clicked drawer, so lastClicked must already be set.
	/// </summary>
	public void changeState(int nextState)
	{
		state = nextState;
		switch(state)
		{

		case STATE_SHOW_NEXT:
			lastClicked.gaveta.gameObject.SetActive(true);
			break;
		}
	}
		
	public void onClickCamera(HUDButtonAba btn)
	{
		HUDClickSound.playClickGaveta ();
		// This local shadows the field, which is read below as this.state.
		int state = STATE_CLOSE_RECENT;

		// Example: with tab A open, clicking A gives CLOSE_ALL and clicking B gives CLOSE_RECENT.
		// Clicking A after everything is closed gives CLOSE_RECENT, which reopens it. The first
		// click also gives CLOSE_RECENT.
		if (lastClicked != null && this.state != STATE_CLOSE_ALL)
		{
			state = lastClicked.id == btn.id ? STATE_CLOSE_ALL : state;
		} 
			
		for (int i = 0; i < lst.Length; i++) 
		{
			//close the other buttons
			if (btn.id == lst [i].id)
			{
				// The clicked button toggles and every other button is released.
				btn.changeState (!btn.isButtonPressed);
			}
			else 
			{
				lst[i].changeState (false);
			}
		}

		lastClicked = btn;
		changeState (state);
	}
}
