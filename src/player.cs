/*
 * An ML-Agents agent learns to aim a ray at a target that is moved to one of a fixed set of
 * randomly made positions. Start fills the position and color lists once. Each episode picks a
 * position for the target, resets its color and clears the counters. Each action turns three
 * continuous values into a ray direction, and a hit on a "target"-tagged collider gives a reward
 * and advances the color. The episode ends after three hits or after more than 100 steps, and the
 * resetNeed flag carries that outcome into the next OnEpisodeBegin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
using Random = UnityEngine.Random;



public class player : Agent
{
    public GameObject target;
    public Renderer targetColor; 
    
    private Rigidbody rBody;
    private List<Vector3> targetPositionList = new List<Vector3>();
    private List<Color> colorList = new List<Color>();

    public int numOfTargetPosition;
    private int step;

    private int hit_count = 0;

    private bool resetNeed;
    
    
    void Start()
    {
        rBody = GetComponent<Rigidbody>();
        resetNeed = true;
        // Positions are drawn once here, so every episode picks from the same set, and
        // numOfTargetPosition must be at least 1 or the index in OnEpisodeBegin fails.
        createRandomPosition();
        createColorList();
        Debug.Log("START");
    }


    
    public override void OnEpisodeBegin()
    {
        Debug.Log("EPISODE_BEGUN" );
        // After an episode ended by three hits, the agent keeps its position and velocity, and
        // only a timeout moves it back to (0, 10, 20).
        if (resetNeed)
        {
            rBody.velocity = Vector3.zero;
            transform.localPosition = new Vector3(0, 10, 20);
        }
        
        // The int overload excludes the maximum, so the index runs from 0 to numOfTargetPosition -
        // 1.
        int random_target_index = Random.Range(0, numOfTargetPosition);
        target.transform.localPosition = targetPositionList[random_target_index];

        targetColor.material.color = colorList[0];

        step = 0;
        hit_count = 0;
    }

    
    public override void CollectObservations(VectorSensor sensor)
    {
        sensor.AddObservation(transform.localPosition);
        sensor.AddObservation(target.transform.localPosition);
    }
    
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        step++;

        Debug.Log("Action");
        Vector3 direction = Vector3.zero;
        direction.x = actionBuffers.ContinuousActions[0];
        direction.y = actionBuffers.ContinuousActions[1];
        // Maps the action range [-1, 1] onto [-1, 0], for example -1 gives 0, 0 gives -0.5 and 1
        // gives -1, so the ray never points toward positive z.
        direction.z = (actionBuffers.ContinuousActions[2] + 1)/2 * -1;

        //ray
        RaycastHit hit;

        Ray ray = new Ray(transform.position, direction);

        if (Physics.Raycast(ray, out hit, 50))
        {
            if (hit.collider.gameObject.tag == "target")
            {
                Debug.Log("HIT");
                hit_count++;
                // Hits 1 and 2 set green and blue, and the third hit is past the list and leaves
                // the color as it is.
                if (hit_count < colorList.Count)
                {
                    targetColor.material.color = colorList[hit_count];
                }
                // SetReward replaces this step's reward instead of adding to it, so a hit step is
                // worth 1.
                SetReward(1);
                Debug.DrawRay(ray.origin, ray.direction * 50, Color.red, 5f);      
            }
            else
            {
                Debug.Log("NOT HIT");
                Debug.DrawRay(ray.origin, ray.direction * 50, Color.blue, 1f);        
            }
        }

        if (hit_count > 2)
        {
            resetNeed = false;
            Debug.Log("KILLED");
            ClearAndEndEpisode();
            return;
        }
        
        if (step > 100 )
        {
            resetNeed = true;
            Debug.Log("TIME OUT");
            ClearAndEndEpisode();
        }
    }

    void ClearAndEndEpisode()
    {
        EndEpisode();
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        // Only the first two actions are set, so the third stays 0 and gives a z direction of
        // -0.5.
        ActionSegment<float> continuousActions = actionsOut.ContinuousActions;
        continuousActions[0] = Input.GetAxis("Horizontal");
        continuousActions[1] = Input.GetAxis("Vertical");
    }

    void createRandomPosition()
    {
        for (int i = 0; i < numOfTargetPosition; i++)
        {
            // The y and z bounds are ints, so they use the int overload and give whole-number
            // coordinates.
            targetPositionList.Add(new Vector3(Random.Range(-7.5f, 7.5f),
                Random.Range(5, 20),
                Random.Range(-10, -25)));
        }
    }
    
    void createColorList()
    {
        colorList.Add(Color.red);
        colorList.Add(Color.green);
        colorList.Add(Color.blue);
    }

    void posClamp()
    {
        var pos = transform.position;
        pos.x = Mathf.Clamp(pos.x, 10, 25);
        pos.y = Mathf.Clamp(pos.y, 0, 20);
        transform.position = pos;
    }
    
}
