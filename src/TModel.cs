/*
 * Drives a unit's 2D sprite from its NavMesh movement and animation state. setup must run first:
 * it caches the renderer and animator on this object and the NavMeshAgent on the owner, then sets
 * the facing and Idle. Each frame, Update sets the sorting order, advances a colour blink, and
 * turns agent velocity into one of four directions with a Walk animation. It then shows
 * sprites[sprite_id]. play and stop_animation share one pending finish callback, which fires once
 * when the animation is stopped or replaced.
 */
using UnityEngine;

[System.SerializableAttribute]
public class TModel : MonoBehaviour
{
	public float playSpeed;
	public Sprite[] sprites;
	[HideInInspector]
	public float sprite_id;
	[HideInInspector]
	public SpriteRenderer sprite;
	NavMeshAgent agent;
	TNpc npc;
	Animator animator;
	[HideInInspector]
	public int angle;
	[HideInInspector]
	public Vector3 velocity;
	[HideInInspector]
	public Color base_color;
	[System.NonSerializedAttribute]
	public TBlinkAnim blinkAnim;
	Transform parent;
	RuntimeAnimatorController controller;
	System.Action finishCallback;
	int fanim;
	public virtual int anim()
	{
		return fanim;
	}
	/// <summary>
	/// Each real change plays a state from the other of the two prefixes, a. or b., followed by the
	/// direction, e.g. "b.2". Setting the same value again does nothing.
	/// </summary>
	public virtual void setAnim(int value)
	{
		if(fanim == value)
			return;
		fanim = value;
		animator.speed = 1;
		animator.SetFloat("Action",value);
		layer = !layer;
		animator.Play(((layer?"a.":"b.") + direction));
	}
	bool layer = true;
	int _direction;
	public virtual int direction
	{
		get
		{
			return _direction;
		}
		set
		{
			if(_direction == value)
				return;
			// The early return for an unchanged value comes before wrapping, so wrapped values are
			// still compared and stored: -1 becomes 3 and 4 becomes 0.
			if(value<0)
				value=3;
			if(value>3)
				value=0;
			_direction = value;
			animator.SetInteger("Direction",_direction);
		}
	}
	public virtual Sprite icon()
	{
		return icon(false);
	}
	public virtual Sprite icon(bool isLeft)
	{
		return sprites[0];
	}
	public virtual void setup(GameObject owner)
	{
		sprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		parent = owner.transform;
		npc = (TNpc)parent.gameObject.GetComponent(typeof(TNpc));
		agent = (NavMeshAgent)parent.gameObject.GetComponent(typeof(NavMeshAgent));
		animator = (Animator)GetComponent(typeof(Animator));
		controller = animator.runtimeAnimatorController;
		turn(angle);
		setAnim((int)Anim.Idle);
		base_color = sprite.color;
	}
	public virtual void play(Anim animation, System.Action callback)
	{
		setAnim((int)animation);
		// Death stores no finish callback: it fires the given one at once.
		if(animation == Anim.Death)
		{
			if(callback != null)
				callback();
			return;
		}
		// A callback that is still pending is fired, through stop_animation, before it is
		// replaced; the requested animation is set again after the Idle that stop_animation sets.
		if(finishCallback != null)
		{
			stop_animation();
			setAnim((int)animation);
		}
		finishCallback = callback;
	}
	public virtual void stop_animation()
	{
		// A dead model keeps its Death animation, but a pending callback still fires.
		if(fanim != ((int)Anim.Death))
			setAnim(((int)Anim.Idle));
		if(finishCallback != null)
		{
			// The field is cleared before the call, so the callback may start a new play without
			// being fired again.
			System.Action callback = finishCallback;
			finishCallback = null;
			callback();
		}
	}
	public virtual void turn(int angle_)
	{
		velocity = new Vector3(0,0,-1);
	}
	public virtual void blink(Color c, float time)
	{
		sprite.color = base_color;
		blinkAnim = new TBlinkAnim(c, time);
	}
	public virtual void Update()
	{
		// Dead units use the fixed Config.sprite_sortOrder_down; others get an order computed from
		// their transform.
		sprite.sortingOrder = fanim!=((int)Anim.Death)?Config.GetSpriteSortOrder(transform):Config.sprite_sortOrder_down;
		if(blinkAnim != null)
		{
			blinkAnim.timer -= Time.deltaTime;
			if(blinkAnim.timer <= 0)
			{
				sprite.color = base_color;
				blinkAnim = null;
			}
			else
			{
				// t is the remaining timer while it is at least half_base and base minus timer
				// after that, and the lerp factor is half_base divided by t.
				float t = (blinkAnim.half_base<=blinkAnim.timer?blinkAnim.timer:blinkAnim.@base-blinkAnim.timer);
				sprite.color = Color.Lerp(base_color, blinkAnim.color, blinkAnim.half_base/t);
			}
		}
		// Below 0.2 speed the unit counts as standing; a Walk that is still playing is stopped,
		// which also fires any pending callback.
		if(agent.velocity.magnitude > 0.2f)
		{
			velocity = agent.velocity;
			// Vector3.Angle gives 0 to 180; the sign flip and +180 spread it over 0 to 360.
			// Example: 90 with velocity.x not below forward.x gives 270, and 270/90 rounds to
			// direction 3. 360 rounds to 4, which the setter wraps to 0.
			angle = (int)Vector3.Angle(velocity,parent.forward);
			animator.speed = velocity.magnitude / playSpeed;
			if(velocity.x < parent.forward.x)
				angle *= -1;
			angle += 180;
			direction = Mathf.RoundToInt(angle/90f);
			if(fanim != ((int)Anim.Walk))
				setAnim(((int)Anim.Walk));
		}
		else if(fanim == ((int)Anim.Walk))
		{
			stop_animation();
		}
		// The shown sprite is chosen every frame by truncating sprite_id to an index into sprites.
		sprite.sprite = sprites[((int)(sprite_id))];
	}
	public virtual void Main()
	{
	}
	public TModel()
	{
		// These defaults apply before serialized inspector values.
		playSpeed = 1.5f;
		sprites = new Sprite[] {
		};
	}
}
