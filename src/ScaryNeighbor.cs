/*
 * Drives a patrolling guard through a NavMeshAgent. Start caches components and starts the
 * DoPetroling coroutine 2 seconds later; it runs once per frame until the target is caught or the
 * task point is reached. On patrol the guard walks the waypoints back and forth and pauses
 * idletime seconds at each one. A target within range and not behind the guard makes it run after
 * the target, and closing to catch distance fails the mission through missionType. SetfinalTarget,
 * called from outside, sends it to a task point instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class ScaryNeighbor : MonoBehaviour
{
	private void Start()
	{
		this.agent = base.GetComponent<NavMeshAgent>();
		this.animator = base.GetComponent<Animator>();
		if (this.target != null)
		{
			// The aim point sits at 35% of the controller height above the target's origin and
			// feeds only the gizmo.
			this.playerHeight = this.target.GetComponent<CharacterController>().height * 0.35f;
		}
		if (this.target != null)
		{
			this.playerPosition = this.target.position + this.target.up * this.playerHeight;
		}
		this.eyePosition = base.transform.position + base.transform.up * this.transformeyeHeight;
		// An empty waypoints list throws here.
		this.currentWaypoint = this.waypoints[0];
		base.Invoke("delayPetroling", 2f);
	}

	private void delayPetroling()
	{
		base.StartCoroutine(this.DoPetroling());
	}

	private void Update()
	{
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(this.playerPosition, 0.2f);
		Gizmos.DrawSphere(this.eyePosition, 0.2f);
	}

	private IEnumerator DoPetroling()
	{
		while (true)
		{
			Vector3 destinationPosition = this.currentWaypoint.position;
			this.eyePosition = base.transform.position + base.transform.up * this.transformeyeHeight;
			// Range is only rechecked before detection; after that targetVisible keeps its last
			// value.
			if (!this.targetDetected && this.target != null)
			{
				this.targetVisible = this.WithintheRange();
			}
			if (this.agent.desiredVelocity != Vector3.zero && !this.targetDetected)
			{
				this.UpdateYawRotation();
			}
			if (this.targetVisible)
			{
				// A dot product above -0.1 means the target is less than about 96 degrees off
				// forward, so anything not behind the guard counts as seen.
				if (this.CanSeeTarget() > -0.1f)
				{
					this.targetDetected = true;
					this.dopatroling = false;
					this.dotask = false;
					this.speedAmt = this.runspeed;
				}
				if (this.targetDetected)
				{
					this.animator.SetFloat("Running", 1f, 0.1f, Time.deltaTime);
				}
			}
			// A catch ends the coroutine: the guard stops, plays Catch, faces the target and
			// reports to the exact mission type.
			if (this.targetDetected && Vector3.Distance(this.eyePosition, this.target.position) < this.playercatchDistance)
			{
				this.agent.isStopped = true;
				this.animator.SetBool("Catch", true);
				if (this.missionType.GetType() == typeof(CampFire))
				{
					((CampFire)this.missionType).GameOverMessage(base.transform);
				}
				// The gameOver flag makes the StealAXE blood screen and message fire only once.
				if (this.missionType.GetType() == typeof(StealAXE) && !UIManager.gameOver)
				{
					UIManager.gameOver = true;
					base.Invoke("activateSprite", 0.5f);
					((StealAXE)this.missionType).GameOverMessage(base.transform);
				}
				base.transform.LookAt(this.target.position);
				yield break;
			}
			// Reaching the point given to SetfinalTarget stops the guard and schedules the
			// game-complete dialog after the current animator state's length.
			if (this.dotask && Vector3.Distance(base.transform.position, this.currentWaypoint.position) < this.remaningWaypointDistance)
			{
				this.agent.isStopped = true;
				this.animator.SetBool("DoTask", true);
				if (this.missionType.GetType() == typeof(CampFire))
				{
					((CampFire)this.missionType).DoRecation();
				}
				UIManager.Instance.Invoke("GameCompleteDialog", this.animator.GetCurrentAnimatorStateInfo(0).length);
				yield break;
			}
			if (this.dopatroling)
			{
				float waypointDistance = Vector3.Distance(base.transform.position, this.currentWaypoint.position);
				// Arrival picks the next waypoint at once and starts the pause timer from now.
				if (waypointDistance < this.remaningWaypointDistance)
				{
					this.currentWaypoint = this.PickNextWaypoint(this.waypoints.IndexOf(this.currentWaypoint));
					this.standwatching = true;
					this.idleinterval = Time.time;
				}
				// During the pause velocity eases toward zero; after idletime the guard walks on
				// to the waypoint already chosen.
				if (this.standwatching && this.idleinterval + this.idletime > Time.time)
				{
					this.agent.velocity = Vector3.Lerp(this.agent.velocity, Vector3.zero, Time.deltaTime * 3f);
					this.agent.isStopped = true;
					this.speedAmt = 0f;
					this.animator.SetFloat("Running", 0f, 0.1f, Time.deltaTime);
				}
				else
				{
					this.standwatching = false;
					this.speedAmt = this.walkSpeed;
					this.animator.SetFloat("Running", 0.5f, 0.1f, Time.deltaTime);
					this.MoveToDestination(destinationPosition);
				}
			}
			else if (!this.dotask)
			{
				// When chasing, the destination is reset to the target's position every frame.
				this.MoveToDestination(this.target.position);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Ping-pong order: with 4 waypoints the indices run 0,1,2,3,2,1,0,1, and moveBackwards flips
	/// at each end. It needs at least two waypoints, since one would index -1.
	/// </summary>
	private Transform PickNextWaypoint(int currentNumber)
	{
		Transform result = null;
		if (!this.moveBackwards)
		{
			if (currentNumber < this.waypoints.Count - 1)
			{
				result = this.waypoints[currentNumber + 1];
			}
			else
			{
				result = this.waypoints[currentNumber - 1];
				this.moveBackwards = true;
			}
		}
		else if (currentNumber == 0)
		{
			result = this.waypoints[currentNumber + 1];
			this.moveBackwards = false;
		}
		else
		{
			result = this.waypoints[currentNumber - 1];
		}
		return result;
	}

	private void MoveToDestination(Vector3 destPosition)
	{
		this.agent.SetDestination(destPosition);
		this.agent.isStopped = false;
		this.agent.speed = this.speedAmt;
	}

	/// <summary>
	/// Returns the cosine of the angle between facing and eye-to-target: 1 ahead, 0 beside, -1
	/// behind.
	/// </summary>
	private float CanSeeTarget()
	{
		Vector3 directionToTarget = (this.target.position - this.eyePosition).normalized;
		return Vector3.Dot(base.transform.forward, directionToTarget);
	}

	private bool WithintheRange()
	{
		return Vector3.Distance(this.eyePosition, this.target.position) < this.playerremainingDistance;
	}

	/// <summary>
	/// Each frame the guard turns a fraction 3×deltaTime of the way toward the desired velocity.
	/// </summary>
	private void UpdateYawRotation()
	{
		Quaternion targetRotation = Quaternion.LookRotation(this.agent.desiredVelocity);
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, targetRotation, Time.deltaTime * 3f);
	}

	/// <summary>
	/// Ignored once the target is detected; otherwise it ends patrol and makes finalTarget the task
	/// point checked in DoPetroling.
	/// </summary>
	public void SetfinalTarget(Transform finalTarget)
	{
		if (this.targetDetected)
		{
			return;
		}
		this.dopatroling = false;
		this.standwatching = false;
		this.dotask = true;
		this.animator.SetFloat("Running", 0.5f, 0.1f, Time.deltaTime);
		this.currentWaypoint = finalTarget;
		this.speedAmt = this.walkSpeed;
		this.MoveToDestination(this.currentWaypoint.position);
	}

	public void DeactivateSprite()
	{
		this.bloodScreen.SetActive(false);
	}

	/// <summary>
	/// Shows bloodScreen for 2.5 seconds; invoked 0.5 s after a StealAXE catch.
	/// </summary>
	private void activateSprite()
	{
		this.bloodScreen.SetActive(true);
		base.Invoke("DeactivateSprite", 2.5f);
	}

	public List<Transform> waypoints;

	private NavMeshAgent agent;

	private Animator animator;

	public bool targetVisible;

	public bool targetDetected;

	public bool standwatching;

	public bool dotask;

	private bool moveBackwards;

	private float speedAmt;

	private float playerHeight;

	private float idleinterval;

	private Vector3 playerPosition;

	private Vector3 eyePosition;

	public Transform target;

	public Transform currentWaypoint;

	public Mission missionType;

	public GameObject bloodScreen;

	public bool dopatroling = true;

	/// <summary>
	/// Arrival radius for both waypoints and the task point.
	/// </summary>
	private float remaningWaypointDistance = 2f;

	private float playerremainingDistance = 6f;

	/// <summary>
	/// Measured from eye position to the target's origin.
	/// </summary>
	private float playercatchDistance = 3f;

	private float walkSpeed = 0.1f;

	private float runspeed = 4f;

	private float transformeyeHeight = 1.5f;

	private float idletime = 6f;
}
