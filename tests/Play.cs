using System.Linq;
using UnityEngine;

// Plays the example's scenes with the same calls its typed commands use.
static class Play
{
    public static string Scene(int scene, params string[] commands) { return Android(false, scene, commands); }

    public static string Android(bool android, int scene, params string[] commands)
    {
        Game.Open(scene, android);
        return Run(commands);
    }

    public static string Run(params string[] commands) { return string.Concat(commands.Select(Game.Run)); }

    // Active or not, by name.
    public static GameObject Find(string name) { return Player.objects.First(o => o.name == name); }
    public static bool Active(string name) { return Player.objects.Any(o => o.name == name && o.activeSelf); }
    public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    // The excavator's rear and front wheel torques.
    public static float Motor(int wheel) { return Get<WheelCollider>("Excavator Wheel" + wheel).motorTorque; }
}
