/*
 * Checks the scripts through the stub engine. xUnit makes a new instance per test, so each test
 * gets a fresh scene from BuildScene with 20 target positions. SphereColliders, however, pile up
 * in the static Physics list across tests. ShootFrom puts the agent 10 units up z from the target
 * at a chosen x and sends the actions 0, 0, 1.
 */
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
using UnityEngine;
using Xunit;

public class Tests
{
    readonly player agent = Program.BuildScene(20);

    // Colliders stay in the scene, so a test that shoots takes an x of its own.
    void ShootFrom(float x)
    {
        agent.transform.position = new(x, 0, 10);
        agent.target.transform.position = new(x, 0, 0);
        agent.OnActionReceived(new([0, 0, 1]));
    }

    [Fact]
    public void BulletIsPushedAlongItsForwardAxisByItsMultiplier()
    {
        var bullet = new GameObject();
        var body = bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<bulletControl>().bulletForceMultiplier = 100;
        bullet.SendMessage("Start");
        // The expected (0, 0, 2) is forward (0, 0, 1) times the multiplier 100 times AddForce's
        // 0.02 step.
        Assert.Equal(new(0, 0, 2), body.velocity);
    }

    [Fact]
    public void HeuristicPutsTheAxesInActionsZeroAndOne()
    {
        Input.axes["Horizontal"] = 0.25f;
        Input.axes["Vertical"] = -0.5f;
        var actions = new ActionBuffers(new float[3]);
        agent.Heuristic(actions);
        Assert.Equal((0.25f, -0.5f), (actions.ContinuousActions[0], actions.ContinuousActions[1]));
    }

    [Fact]
    public void EpisodeStartStopsTheAgentAndPlacesTheTargetInRange()
    {
        var body = agent.GetComponent<Rigidbody>();
        body.velocity = agent.transform.position = new(1, 1, 1);
        agent.OnEpisodeBegin();
        var sensor = new VectorSensor();
        agent.CollectObservations(sensor);
        Vector3 target = agent.target.transform.position;
        // The agent was just put at (1, 1, 1), so the first three values check that OnEpisodeBegin
        // moves it to (0, 10, 20).
        Assert.Equal([0, 10, 20, target.x, target.y, target.z], sensor.observations);
        Assert.InRange(target.x, -7.5f, 7.5f);
        Assert.InRange(target.y, 5, 19);
        Assert.InRange(target.z, -24, -10);
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void ThreeHitsRecolourTheTargetThenEndTheEpisodeWithoutMovingTheAgent()
    {
        Color[] colours = [Color.green, Color.blue, Color.red];
        for (int hit = 1; hit <= 3; hit++)
        {
            ShootFrom(100);
            // hit % 3 gives 1, 2, 0: the third hit is expected to end the episode, and EndEpisode
            // zeroes the reward.
            Assert.Equal(hit % 3, agent.GetCumulativeReward());
            Assert.Equal(colours[hit - 1], agent.targetColor.material.color);
        }
        Assert.Equal(new(100, 0, 10), agent.transform.position);
    }

    [Fact]
    public void MissesGiveNoRewardAndTimeOutAfter101Actions()
    {
        // This sphere sits halfway between agent (z 10) and target (z 0). A ray along that line
        // enters it at 4.5 against 9.5 for the target, and Raycast keeps the nearer hit.
        new GameObject().AddComponent<SphereCollider>().transform.position = new(200, 0, 5);
        for (int action = 0; action < 101; action++)
        {
            ShootFrom(200);
            Assert.Equal(0, agent.GetCumulativeReward());
        }
        Assert.Equal(new(0, 10, 20), agent.transform.position);
    }
}
