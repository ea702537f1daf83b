// The host's part, in place of the engine's player: loads the scenes, turns each typed line into a
// button press or into the physics' part of driving, runs a frame and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame of play in seconds; the wait command turns seconds into frames with it.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>
    /// Only these object names appear in the Shown line, and only while active in the hierarchy.
    /// </summary>
    static readonly string[] Toggled = { "FirstScreen", "TruckScreen", "Play", "TruckLock", "Truck0", "Truck1", "Truck2", "TrackScreen", "TrackLock0", "TrackLock1", "TrackLock2", "PauseScreen", "Resume", "MenuCamera", "GameCamera", "ToSelectTrack", "GameScreen", "WinScreen", "LoseScreen" };

    public static void Main()
    {
        PlayerPrefs.Load(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        Scenes.Register();
        Engine.Load("menu");
        // Plays one frame before the first print, as Run does after every command.
        Engine.Step(Frame);
        Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A failing command is reported and the loop goes on. Run steps only at its end, so a
            // command that throws plays no frame.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            Show();
        }
    }

    /// <summary>
    /// Carries out one command, then plays one frame.
    /// </summary>
    public static void Run(string line)
    {
        // Two empty words are appended so that words[0] and words[1] always exist. A blank line
        // only plays a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "" }).ToArray();
        // A missing or unreadable number leaves value at 0. The invariant culture makes "0.5"
        // parse whatever the system's locale.
        float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        var truck = GameController.truck;
        if (words[0] == "wait")
        {
            // For "wait 1", Math.Round(1 / 0.02) = 50, so this loop plays 49 frames and the step
            // at the end of Run plays the 50th. "wait 0", or wait with no number, plays just that
            // last frame.
            for (int i = 1; i < Math.Round(value / Frame); i++)
            {
                Engine.Step(Frame);
            }
        }
        else if (words[0] == "tilt")
        {
            Input.acceleration = new Vector3(value, 0, 0);
        }
        else if ((words[0] == "rpm" || words[0] == "goto") && truck == null)
        {
            Console.WriteLine("No truck in the race");
        }
        else if (words[0] == "rpm")
        {
            var wheels = truck.transform.GetComponentsInChildren<WheelCollider>(true);
            foreach (var wheel in wheels)
            {
                wheel.rpm = value;
            }
            // The body moves at the wheels' rim speed, as the physics engine would have it.
            truck.GetComponent<Rigidbody>().velocity = truck.transform.rotation * new Vector3(0, 0, (float)(2 * Math.PI * wheels[0].radius * value / 60));
        }
        else if (words[0] == "goto")
        {
            // value is truncated to a path index. An index outside the path throws, and Main
            // prints it as an error.
            truck.transform.position = truck.GetComponent<PositionController>().GetPath()[(int)value].position;
        }
        else if (words[0] != "")
        {
            Click(words[0], words[1]);
        }
        Engine.Step(Frame);
    }

    /// <summary>
    /// Type.Method [argument]: calls a public method on the scene's component of that type.
    /// </summary>
    static void Click(string command, string argument)
    {
        var name = command.Split('.');
        // Matches the exact runtime type name and takes the first component found, so a component
        // cannot be found by the name of its base class.
        var target = Engine.Components.FirstOrDefault(c => c.GetType().Name == name[0]);
        // Only Type.Method with a single dot is accepted. When a method is overloaded, the first
        // one with that name is taken.
        var method = target?.GetType().GetMethods().FirstOrDefault(m => name.Length == 2 && m.Name == name[1]);
        if (method == null)
        {
            Console.WriteLine("Unknown type or method: " + command);
            return;
        }
        // Only the first parameter is filled. A method that takes more throws on Invoke, and Main
        // reports that as an error.
        var type = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
        // A Component parameter gets the scene component of that type whose object has the given
        // name, and First throws if there is none. Any other type is converted from the text.
        object[] arguments = type == null ? new object[0]
            : typeof(Component).IsAssignableFrom(type) ? new object[] { Engine.Components.First(c => type.IsInstanceOfType(c) && c.gameObject.name == argument) }
            : new[] { Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) };
        // DoNotWrapExceptions lets Main print the method's own exception message rather than the
        // reflection wrapper's.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    static void Show()
    {
        var components = Engine.Components.Where(c => c.gameObject.activeInHierarchy).ToList();
        Console.WriteLine("Scene: " + Engine.scene + (GameController.gamePaused ? ", paused" : "") + ", time scale " + Time.timeScale);
        Line("Shown", components.OfType<Transform>().Where(t => Toggled.Contains(t.gameObject.name)).Select(t => t.gameObject.name));
        // A panel counts as on screen only at x exactly 0. MenuTests see 10000 for a hidden one.
        Line("Panels", components.OfType<RectTransform>().Where(r => r.gameObject.name.EndsWith("Menu")).Select(r => r.gameObject.name + (r.anchoredPosition.x == 0 ? " on screen" : " off screen")));
        Line("Texts", components.OfType<Text>().Where(t => t.enabled && t.text != "").Select(t => "\"" + t.text + "\""));
        Line("Pictures", components.OfType<Image>().Where(i => i.sprite != null).Select(i => i.transform.parent.gameObject.name + "/" + i.gameObject.name + " " + i.sprite.name));
        // Prints half the filler's width as a percentage: a filler 200 wide prints 100%.
        Line("Bars", components.OfType<UIProgressbar>().Select(b => b.gameObject.name + " " + b.progressbarFiller.rectTransform.sizeDelta.x / 2 + "%"));
        Line("Camera", components.OfType<Camera>().Where(c => c.gameObject.name == "MenuCamera").Select(c => "menu at " + c.transform.position));
        if (GameController.truck != null)
        {
            var car = GameController.truck.GetComponent<CarController>();
            Line("Cars", components.OfType<PositionController>().Select(p => p.gameObject.name + " point " + p.currentPathIndex + " lap " + p.circleIndex));
            Console.WriteLine($"Truck: speed {car.currentSpeed}, motor torque {car.wheelRearLeft.motorTorque}, brake torque {car.wheelRearLeft.brakeTorque}, steer angle {car.wheelFrontLeft.steerAngle:0.##}");
            Line("Camera", components.OfType<CarCamera>().Select(c => c.cameraState + " view at " + c.transform.position));
        }
    }

    static void Line(string label, IEnumerable<string> items)
    {
        // An empty list prints nothing, so a label appears only when something matches.
        if (items.Any())
        {
            Console.WriteLine(label + ": " + string.Join(", ", items));
        }
    }
}
