// The start: builds the first scene (the one holding InitLoadScene) or the scene named, starts the
// loopback stand-ins, runs frames and feeds the game the commands read from standard input:
//   tap NAME (NAME#N: the N-th active object of that name, 0 first), key KEYCODE, type TEXT, wait SECONDS, quit
using System;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "InitLoadScene";
        Backend.Start();
        // This is subscribed before the first LoadScene so that cameras created by that load get
        // the handler too.
        Engine.sceneCameraCreated += camera =>
        {
            // Type.GetType gives null when the Game assembly lacks this type, and the camera then
            // gets no component.
            Type handler = Type.GetType("CameraInputHandler, Game");
            if (handler != null) camera.gameObject.AddComponent(handler);
        };
        Engine.LoadScene(scene, false);
        Engine.Run(0.1f);
        string line;
        // The loop ends when the game asks to quit or standard input runs out; both lead to the
        // closing 2-second run below.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, so command scripts can hold
            // comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            Console.WriteLine("> " + line);
            switch (command)
            {
                case "tap":
                    int hash = argument.LastIndexOf('#');
                    int index;
                    // For Button#2, hash is 6 and index 2 of the objects named Button is wanted.
                    // #3 (hash 0) and Button#x (no number) are looked up as whole names.
                    GameObject target = hash > 0 && int.TryParse(argument.Substring(hash + 1), out index) ? Engine.Find(argument.Substring(0, hash), index) : Engine.Find(argument);
                    if (target == null) { Console.WriteLine("no active object named " + argument); break; }
                    Input.Tap(target);
                    // Each input gets 0.1 seconds of frames before the next line is read.
                    Engine.Run(0.1f);
                    break;
                case "key":
                    KeyCode key;
                    // Enum.TryParse without ignoreCase needs the exact KeyCode member name, for
                    // example Return, not return.
                    if (!Enum.TryParse(argument, out key)) { Console.WriteLine("no key " + argument); break; }
                    Input.PressKey(key);
                    Engine.Run(0.1f);
                    break;
                case "type":
                    Input.TypeText(argument);
                    Engine.Run(0.1f);
                    break;
                case "wait":
                    float seconds;
                    // Invariant culture is used so that 0.5 parses the same whatever the machine's
                    // decimal separator.
                    if (!float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait takes seconds"); break; }
                    Engine.Run(seconds);
                    break;
                case "quit":
                    // Returns at once, skipping the closing run.
                    return 0;
                default:
                    Console.WriteLine("commands: tap NAME, key KEYCODE, type TEXT, wait SECONDS, quit");
                    break;
            }
        }
        Engine.Run(2f);
        return 0;
    }
}
