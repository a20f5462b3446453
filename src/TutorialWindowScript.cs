/*
 * Tutorial panel that slides down into view with Show and back up off screen with Hide. Pressing
 * play hides it and puts LevelController into its Normal state.
 */
using UnityEngine;

public class TutorialWindowScript : MonoBehaviour {

    public enum State { Init, ShowDelay, Showing, Play };
    
	public bool isLongTutorial = false;
	
	public bool trialWindow = false;

    public UIButton playButton;
    
    public UIButton buyButton;

    State currentState;
    float timer;

    void Start() {

        playButton.onClickButton += new GameObjectDelegate(playButton_onClickButton);
        
        // The buy button is optional, and Unity's implicit bool check skips wiring it when none is
        // assigned.
        if (buyButton)
        {
            buyButton.onClickButton += new GameObjectDelegate(buyButton_onClickButton);
        }
}

    void buyButton_onClickButton(GameObject sender)
    {
    }

    void playButton_onClickButton(GameObject sender)
    {
        Hide();
        // Hands control back by setting LevelController to its Normal state.
        GameController.Instance.LevelController.ChangeState(LevelController.State.Normal);
    }



    internal void LocalUpdate()
    {
        
    }

    void Hide()
    {
		if (isLongTutorial)
		{
		    iTween.MoveTo(gameObject,iTween.Hash( "ignoretimescale",true,"y", 1160,"time",0.8f,"easetype",iTween.EaseType.easeInQuint));
		}
		else
		{
		    iTween.MoveTo(gameObject,iTween.Hash( "ignoretimescale",true,"y", 1160,"time",0.8f,"easetype",iTween.EaseType.easeInQuint));
		}
    }

    public void Show()
    {
		// A long tutorial rests higher, at y 15 instead of 101. Both positions are reached over
		// 1.2 s, with iTween ignoring timeScale.
		if (isLongTutorial)
		{
		    iTween.MoveTo(gameObject,iTween.Hash( "ignoretimescale",true, "y", 15,"time",1.2f,"easetype",iTween.EaseType.easeOutQuint));
		}
		else
		{
		    iTween.MoveTo(gameObject,iTween.Hash( "ignoretimescale",true, "y", 101,"time",1.2f,"easetype",iTween.EaseType.easeOutQuint));
		}
    }
    
    public bool GetIsTrial() {
        return true;
    }
}
