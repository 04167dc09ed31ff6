// Stand-in for the PolyNav 2D navigation agent: walks its transform straight to the destination at maxSpeed, frame by frame.
using System;
using UnityEngine;

public class PolyNavAgent : MonoBehaviour
{
    public float maxSpeed = 3.5f;
    public event Action OnNavigationStarted;
    public event Action<Vector2> OnNavigationPointReached;
    public event Action OnDestinationReached;

    Vector2 goal, direction;
    bool hasGoal, moving;

    public Vector2 movingDirection => moving ? direction : Vector2.zero;

    public bool SetDestination(Vector2 goal)
    {
        if (hasGoal && goal == this.goal) return true;
        this.goal = goal;
        hasGoal = true;
        Vector2 position = transform.position;
        if (goal == position) { Arrive(); return true; }
        direction = (goal - position).normalized;
        moving = true;
        if (OnNavigationStarted != null) OnNavigationStarted();
        return true;
    }

    public void Stop()
    {
        moving = false;
        hasGoal = false;
    }

    void Update()
    {
        if (!moving) return;
        Vector2 next = Vector2.MoveTowards(transform.position, goal, maxSpeed * Time.deltaTime);
        transform.position = new Vector3(next.x, next.y, transform.position.z);
        if (next != goal) return;
        // The path is one straight segment, so the goal is the only navigation point ever
        // reported. PolyNav raises this event at each corner of the path.
        if (OnNavigationPointReached != null) OnNavigationPointReached(goal);
        Arrive();
    }

    void Arrive()
    {
        moving = false;
        if (OnDestinationReached != null) OnDestinationReached();
    }
}
