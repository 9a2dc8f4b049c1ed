/*
 * Drives a creature's idle animation. On wake it fires the basic idle trigger, then uses a
 * ChainReaction to fire a rarer idle after a random delay and reschedule itself. IdleAvicii ends
 * that loop by clearing the chain, switches to a bool-driven idle and shows an extra object's
 * renderer. BackToIdle undoes both and restarts the loop.
 */
using UnityEngine;
using Hello.ChainReaction;

public class CreatureAnimatorController : MonoBehaviour {
	
	const string IDLE_AVICII_BOOL = "Avicii";
	const string IDLE_TRIGGER = "Idle";
    const string IDLE_TRIGGER_2 = "IdleRare";  
    const string IDLE_TRIGGER_BIRD_SHAKE = "IdleShake";  

    /// <summary>
    /// Another creature controller whose shake trigger fires along with this one's rare idle; leave
    /// it null for none.
    /// </summary>
    public CreatureAnimatorController optionalBird;
    public GameObject optionalTogglableGameObjectAvicii;
    
    Animator anim;

    public float minDelaySpecialIdle = 3;
    public float maxDelaySpecialIdle = 15;

    ChainReaction _chain = new ChainReaction();

    // Use this for initialization
	void Awake () 
    {
        // Searched in children, so the Animator may sit on a child model; every animator call
        // below is skipped when none is found.
        anim = GetComponentInChildren<Animator>();
        StartIdling();
	}

    void Update()
    {
        // Ticks the chain every frame so the scheduled delay and rare-idle action can run.
        _chain.Update();
    }

    void StartIdling()
    {
        if (anim != null)
        {
            anim.SetTrigger(IDLE_TRIGGER);            
            IdleSpecialAnimation();
        }
    }

    private void IdleSpecialAnimation()
    {
        // Float Random.Range, so with the defaults the wait is anywhere from 3 to 15 seconds.
        var randomDelay = Random.Range(minDelaySpecialIdle, maxDelaySpecialIdle);
        _chain.AddDelay(randomDelay);
        _chain.AddAction(() => 
        {
            IdleSpecialAnimationDirect();

            // Queues itself again after firing, so the rare idle repeats with a fresh random delay
            // until the chain is cleared.
            IdleSpecialAnimation();
        });        
    }

    private void IdleSpecialAnimationDirect()
    {
        if (anim != null)
        {
            anim.SetTrigger(IDLE_TRIGGER_2);

            if (optionalBird != null)
            {
                optionalBird.BirdShakeAnimation();
            }
        }
    }

	public void BackToIdle()
	{
        if (anim != null)
        {
            anim.SetBool(IDLE_AVICII_BOOL, false);
            anim.SetTrigger(IDLE_TRIGGER);
            IdleSpecialAnimation();
        }
        if (optionalTogglableGameObjectAvicii != null)
        {
            optionalTogglableGameObjectAvicii.renderer.enabled = false;         
        }
	}

	public void IdleAvicii()
	{
        // Clearing drops the pending delay and action, which ends the rare-idle loop while this
        // idle is shown.
        _chain.Clear();

        if (anim != null)
        {            
            anim.SetBool(IDLE_AVICII_BOOL, true);
        }

        if (optionalTogglableGameObjectAvicii != null)
        {
            optionalTogglableGameObjectAvicii.renderer.enabled = true;
        }
	}

    public void BirdShakeAnimation()
    {
        if (anim != null)
        {
            anim.SetTrigger(IDLE_TRIGGER_BIRD_SHAKE);
        }
    }

}
