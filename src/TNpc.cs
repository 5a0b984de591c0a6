/*
 * Battle unit component that builds its TNpcInfo from npcStats in Awake. It then spawns its model
 * and canvas as children. Movement switches between a NavMeshAgent and an added NavMeshObstacle of
 * the same size through freeze. move sets an agent destination and remembers the TMoveInfo, and
 * Update detects arrival and calls its come, then freezes the unit again. Static helpers look
 * heroes up by info.id across Battle.players and hand out increasing ids.
 */
using System;
using UnityEngine;

[System.SerializableAttribute]
public class TNpc : MonoBehaviour
{
	public GameObject Model;
	public GameObject NpcCanvas;
	public float canvas_offset;
	[HideInInspector]
	public TModel model;
	[HideInInspector]
	public TAI AI;
	[HideInInspector]
	public TNpcCanvas canvas;
	[HideInInspector]
	public NavMeshAgent agent;
	TMoveInfo moveInfo;
	public TNpcDefalts npcStats;
	public NavMeshObstacle obstacle;
	[NonSerialized]
	public TNpcInfo info;
	[NonSerialized]
	public static int lastGenID=0;
	public TNpc()
	{
		canvas_offset = 0.5f;
	}
	public virtual string sysname()
	{
		// Instantiated objects get a "(Clone)" suffix; removing it gives the prefab name.
		return gameObject.name.Replace("(Clone)",string.Empty);
	}
	public static TNpc find(int id)
	{
		foreach(TPlayer pl in Battle.players)
		{
			foreach(TNpc hr in pl.heroes)
			{
				if(hr.info.id==id)
				{
					return hr;
				}
			}
		}
		return null;
	}
	public static int genID()
	{
		// Ids start at 1 and are shared by every unit through the static counter.
		lastGenID++;
		return lastGenID;
	}
	public static GameObject prefab(string name)
	{
		return Resources.Load(name) as GameObject;
	}
	public virtual void Awake()
	{
		info = new TNpcInfo(this,npcStats);
		if(Model != null)
		{
			// The model is raised 0.1 on y and rotated 90 on x, then made a child so it moves with
			// the unit.
			Model = (GameObject)(Instantiate(Model, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.1f,gameObject.transform.position.z), Quaternion.identity));
			Model.transform.Rotate(new Vector3(90,0,0));
			Model.name = gameObject.name + " (model)";
			Model.transform.parent = gameObject.transform;
			model = (TModel)Model.GetComponent(typeof(TModel));
			model.setup(gameObject);
		}
		else
			Debug.LogWarning(gameObject.name + ": no model set!");
		agent = (NavMeshAgent)GetComponent(typeof(NavMeshAgent));
		// The agent stays off until a move; the obstacle is sized from its radius and height so
		// both block the same space.
		agent.enabled = false;
		obstacle = (NavMeshObstacle)(gameObject.AddComponent(typeof(NavMeshObstacle)));
		obstacle.shape = NavMeshObstacleShape.Capsule;
		obstacle.radius = agent.radius;
		obstacle.height = agent.height;
		// Without a model, for which a warning was logged above, the canvas is placed at the unit.
		Transform at = (Model != null) ? Model.transform : transform;
		NpcCanvas = (GameObject)(Instantiate(NpcCanvas,at.position,at.rotation));
		NpcCanvas.transform.SetParent (transform);
		Vector3 pos = NpcCanvas.transform.position;
		// The canvas is shifted canvas_offset along z from the model, or from the unit when there
		// is no model.
		pos.z += canvas_offset;
		NpcCanvas.transform.position = pos;
		canvas = (TNpcCanvas)(NpcCanvas.GetComponent(typeof(TNpcCanvas)));
		canvas.setup(this);
		freeze(true);
	}
	public virtual void freeze(bool b)
	{
		// One component is disabled before the other is enabled, so agent and obstacle are never
		// on together.
		if(b)
		{
			agent.enabled=false;
			obstacle.enabled=true;
		}
		else
		{
			obstacle.enabled=false;
			agent.enabled=true;
		}
	}
	public virtual void Update()
	{
		if(moveInfo != null)
		{
			// Arrival is either a disabled agent or a computed path with no distance left.
			// moveInfo is cleared before come, so come may start a new move.
			if(!agent.enabled || (!agent.pathPending && agent.remainingDistance<=0))
			{
				TMoveInfo temp = moveInfo;
				moveInfo = null;
				temp.come();
			}
			// The unit freezes only if no new move was started from come.
			if(obstacle!=null)
				freeze(moveInfo==null);
		}
	}
	public virtual void move(TMoveInfo info)
	{
		// The previous move's callback runs at once when it is superseded. Passing null only does
		// this. It is cleared before the call, so arrival does not run it again.
		if(moveInfo != null && moveInfo.callback != null)
		{
			Action callback = moveInfo.callback;
			moveInfo.callback = null;
			callback();
		}
		if(info!=null)
		{
			freeze(false);
			agent.SetDestination(info.target.position);
			moveInfo=info;
		}
	}
	public override string ToString()
	{
		// Shows "null" for a unit not yet placed on a cell.
		return "TNPC [" + sysname() + "] id:" + info.id + "; Position:" + ((info.position!=null)?info.position.ToString():"null");
	}
	public virtual void place(Vector3 target)
	{
		transform.position = target;
	}
	public virtual TNpcSelector emptySelector()
	{
		return new TNpcSelector(this);
	}
	public virtual TNpcSelector selector()
	{
		return new TNpcSelector(this).fill();
	}
	public virtual void Main()
	{
	}
}
