// Stand-in for the ML-Agents package: only what the scripts and the example call.
using UnityEngine;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        float reward;
        public virtual void OnEpisodeBegin() { }
        public virtual void CollectObservations(VectorSensor sensor) { }
        public virtual void OnActionReceived(ActionBuffers actionBuffers) { }
        public virtual void Heuristic(in ActionBuffers actionsOut) { }
        /// <summary>
        /// Here SetReward adds to the total, so two calls in one step both count; in ML-Agents the
        /// second call replaces that step's reward.
        /// </summary>
        public void SetReward(float stepReward) => reward += stepReward;
        public float GetCumulativeReward() => reward;

        public void EndEpisode()
        {
            reward = 0;
            OnEpisodeBegin();
        }
    }
}

namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        public readonly List<float> observations = new();
        public void AddObservation(Vector3 observation) => observations.AddRange([observation.x, observation.y, observation.z]);
    }
}

namespace Unity.MLAgents.Actuators
{
    public struct ActionSegment<T>(T[] array)
    {
        public T this[int index] { get => array[index]; set => array[index] = value; }
    }

    public struct ActionBuffers(float[] continuousActions)
    {
        public ActionSegment<float> ContinuousActions = new(continuousActions);
    }
}
