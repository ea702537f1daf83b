using UnityEngine;

/// <summary>
/// A bot: a PositionController that drives itself along the path at its track's bot speed.
/// </summary>
public class AICarScript : PositionController
{
    private Vector3 startPosition;
    private Quaternion startRotation;

    void Start()
    {
        // Recorded on the first frame, so SetToStart returns the bot to its place in the scene.
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    void FixedUpdate()
    {
        if (GameController.gamePaused)
        {
            return;
        }
        Transform target = GetPath()[currentPathIndex];
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target.position, GameController.botsSpeed[GameController.currentTrackIndex] * Time.deltaTime);
        // Coming within distanceFromPath of the target moves the bot on to the next point.
        if (Vector3.Distance(transform.position, target.position) < distanceFromPath)
        {
            IncreaseCheckpointIndex();
        }
    }

    public void SetToStart()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
        currentPathIndex = 0;
        circleIndex = 0;
    }
}
