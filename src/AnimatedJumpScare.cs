using UnityEngine;
using DG.Tweening;

public class AnimatedJumpScare : JumpScare {

    protected Animator myAnim;

    protected override void Start() {

        // The Animator is cached before base.Start runs. PlayAnimation skips it if the Animator is
        // missing.
        myAnim = GetComponent<Animator>();

        base.Start();
    }

    // Override this function so we can delay dotween sequence after this clip has been played
    public override void FadeIn(float delay) {

        // The steps run in order: wait, scare, show the image, fade it in, then start the
        // animation. FadeOut is left to the animation's AnimationEnd event.
        Sequence s = DOTween.Sequence();

        s.AppendInterval(delay);

        s.AppendCallback(() => {

            DoJumpScare();
       
        });

        s.AppendCallback(() => {

            scareImage.enabled = true;
        });

        s.Append(scareImage.DOFade(1, fadeInSpeed));

        s.AppendCallback( PlayAnimation );

    }

    protected void PlayAnimation() {

        if(myAnim != null) {

            myAnim.SetBool("isTriggered", true);
        }

    }


    // Called as public function in Jump Scare Animation
    public void AnimationEnd() {

        FadeOut();
    }

}
