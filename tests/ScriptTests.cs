using Unity.MLAgents.Actuators;
using UnityEngine;
using Xunit;

public class ScriptTests
{
    [Fact]
    public void BulletIsPushedAlongItsForwardAxisByItsMultiplier()
    {
        var bullet = new GameObject();
        bullet.transform.forward = new Vector3(0, 1, 0);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<bulletControl>().bulletForceMultiplier = 100;
        bullet.SendMessage("Start");
        Assert.Equal(new Vector3(0, 2, 0), bullet.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void HeuristicPutsTheAxesInActionsZeroAndOne()
    {
        Input.axes["Horizontal"] = 0.25f;
        Input.axes["Vertical"] = -0.5f;
        var actions = new ActionBuffers(new float[3]);
        new GameObject().AddComponent<player>().Heuristic(actions);
        Assert.Equal(0.25f, actions.ContinuousActions[0]);
        Assert.Equal(-0.5f, actions.ContinuousActions[1]);
    }
}
