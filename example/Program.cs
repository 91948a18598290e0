/*
 * Runs the shown scripts from the console. The first argument is the target-position count passed
 * to BuildScene, and the second is the bullet's force multiplier. It prints the bullet's velocity
 * after Start, then loops: it prints the observations, reads a line of numbers as actions, and
 * prints the reward and target colour, stopping only when input ends.
 */
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
using UnityEngine;

var agent = Program.BuildScene(int.Parse(args[0]));
var bullet = new GameObject();
var body = bullet.AddComponent<Rigidbody>();
bullet.AddComponent<bulletControl>().bulletForceMultiplier = int.Parse(args[1]);
// Nothing calls Start automatically in these stubs, so it has to be sent by hand.
bullet.SendMessage("Start");
Console.WriteLine($"bullet velocity: {body.velocity}");
while (true)
{
    var sensor = new VectorSensor();
    agent.CollectObservations(sensor);
    Console.WriteLine($"observations: {string.Join(' ', sensor.observations)}");
    if (Console.ReadLine() is not string line)
    {
        return;
    }
    var numbers = Array.ConvertAll(line.Split(), float.Parse);
    // Three numbers are used as the continuous actions as given. Two numbers become the Horizontal
    // and Vertical axes, which go through Heuristic into a zeroed buffer. Any other count leaves
    // all three actions at zero.
    var actions = new ActionBuffers(numbers.Length == 3 ? numbers : new float[3]);
    if (numbers.Length == 2)
    {
        Input.axes["Horizontal"] = numbers[0];
        Input.axes["Vertical"] = numbers[1];
        agent.Heuristic(actions);
    }
    agent.OnActionReceived(actions);
    Console.WriteLine($"reward: {agent.GetCumulativeReward()}, target colour: {agent.targetColor.material.color}");
}

partial class Program
{
    public static player BuildScene(int numOfTargetPosition)
    {
        var target = new GameObject { tag = "target" };
        target.AddComponent<SphereCollider>();
        var agent = new GameObject().AddComponent<player>();
        agent.gameObject.AddComponent<Rigidbody>();
        agent.target = target;
        agent.targetColor = target.AddComponent<Renderer>();
        agent.numOfTargetPosition = numOfTargetPosition;
        // The Rigidbody is attached before Start is sent, so it is already on the object when each
        // component's Start runs.
        agent.gameObject.SendMessage("Start");
        agent.OnEpisodeBegin();
        return agent;
    }
}
