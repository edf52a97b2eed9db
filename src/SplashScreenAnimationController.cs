/*
 * Watches the splash animation on Animator layer 0 and loads the MainMenu scene once after its
 * first full playthrough.
 */
using UnityEngine;

public class SplashScreenAnimationController : MonoBehaviour
{
    AnimatorStateInfo stateInfo;
    Animator animator;
    bool isMainMenuLoaded;

	// Use this for initialization
	void Start () 
	{
        animator = GetComponent<Animator>();
        isMainMenuLoaded = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        // normalizedTime reaches 1.0 when one playthrough ends; the flag stops later frames from
        // loading the scene again.
        if (!isMainMenuLoaded && stateInfo.normalizedTime >= 1.0f)
        {
            isMainMenuLoaded = true;
            Application.LoadLevel("MainMenu");
        }

	}
}
