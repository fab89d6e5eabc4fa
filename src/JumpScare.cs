using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//Jumpscare class - used to show scare events
public class JumpScare : MonoBehaviour
{

    //Basic Jumpscare without trigger volume
    //Attatch to jumpscare image UI object

    public bool useTimer;

    //Define jumpscare event
    public delegate void OnJumpscareStart();
    /// <summary>
    /// Always has the own listener attached in Awake, so DoJumpScare never fires on a null event.
    /// </summary>
    public event OnJumpscareStart OnJumpscare;
    //Define jumpscare image object
    protected Image scareImage;
    protected CanvasGroup scarePanel;
    protected GameObject[] childObjects;
    //Define animation settings
    public float fadeInSpeed = 2;
    public float fadeOutSpeed = 2;
    public float stayForPeriod = 0.3f;
    public float timerBeforeAppear = 5.0f;

    // Use this for initialization
    protected virtual void Start ()
    {
        // Children are cached once here; children added later are never shown or hidden.
        childObjects = new GameObject[transform.childCount];
        scarePanel = GetComponent<CanvasGroup>();

        int loopCount = 0;
        //Hide jumpscare image on start
        foreach (Transform child in transform)
        {
            childObjects[loopCount] = child.gameObject;
            childObjects[loopCount].SetActive(false);
            loopCount++;
        }

        // Timed scares start FadeIn with no extra delay after timerBeforeAppear seconds.
        if(useTimer){
            Sequence s = DOTween.Sequence();
            s.AppendInterval(timerBeforeAppear);
            s.AppendCallback(
                delegate() {
                    FadeIn(0.0f);
                }
            );
        }

        //Just incase, if no children are found (No need to enable or disable these!)
        if (loopCount == 0)
        {
            scareImage = GetComponent<Image>();
            scareImage.enabled = false;
        }
    }

    //Jumpscare function, fires jumpscare events that are subscribed
    public void DoJumpScare()
    {
        //fire jumpscare event
        OnJumpscare();
    }

    //Bind to jumpscare event event - called right before jumpscare animation
    protected void Awake()
    {
        OnJumpscare += onJumpscare;
    }

    public void FadeOut()
    {
        // Chooses the same path as FadeIn by child count, so scareImage is only touched when there
        // are no children.
        if (this.transform.childCount == 0)
        {
            //fadeout
            scareImage.DOFade(0.0f, fadeOutSpeed).OnComplete(
                    delegate () {
                        scareImage.enabled = false;
                    }
                );
        }
        else
        {
            DOTween.To(() => scarePanel.alpha, x => scarePanel.alpha = x, 0.0f, fadeOutSpeed).OnComplete(
                    delegate () {
                        foreach (GameObject child in childObjects)
                        {
                            child.SetActive(false);
                        }
                    }
                );
        }  
    }

    /// <summary>
    /// Order: wait delay, fire event, show children, fade to full over fadeInSpeed seconds, hold
    /// stayForPeriod, then FadeOut; fadeInSpeed is a duration, not a rate.
    /// </summary>
    public virtual void FadeIn(float delay){
        Sequence s = DOTween.Sequence();
        s.AppendInterval(delay);
        s.AppendCallback(
            delegate() {
                DoJumpScare();
            }
        );
        s.AppendCallback(
            delegate() {
                enableChildren();
            }
        );

        if (this.transform.childCount == 0)
        {
            s.AppendCallback(
                    delegate () {
                        scareImage.enabled = true;
                    });
            s.Append(scareImage.DOFade(1f, fadeInSpeed));
        }
        else
        {
            s.Append(DOTween.To(() => scarePanel.alpha, x => scarePanel.alpha = x, 1.0f, fadeInSpeed));
        }

        s.AppendInterval(stayForPeriod);
        s.AppendCallback(FadeOut);
    }

    void enableChildren()
    {
        foreach (GameObject child in childObjects)
        {
            child.SetActive(true);
        }
    }

    void disableChildren()
    {
        foreach (GameObject child in childObjects)
        {
            child.SetActive(false);
        }
    }

    //Jumpscare event listener
    protected void onJumpscare()
    {

        Debug.Log("Jumpscare event was fired!");

    }

    //Unbind from event
    private void onDestroy()
    {
        OnJumpscare -= onJumpscare; //Unbind from event
    }
}
