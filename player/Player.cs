// Stands in for the Unity player and its scene, not Unity's code: builds the scene's objects, wires
// Script's public fields, calls Awake, Start and Update each frame, takes the user's clicks as lines
// on standard input and prints the screen once a second. Stop it with Ctrl+C.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    private static string scheduleClicked;

    // The scene: every bell toggle on, the force toggle off, the delay slider at 0.
    public static Script Scene()
    {
        GameObject gameObject = new GameObject();
        gameObject.AddComponent<AudioSource>();
        Script script = gameObject.AddComponent<Script>();
        script.text = Enumerable.Range(0, 10).Select(i => new Text()).ToArray();
        script.toggles = Enumerable.Range(0, 20).Select(i => new Toggle { isOn = true }).ToArray();
        script.toggleForce = new Toggle();
        script.Sliderdelay = new Slider();
        script.sliderText = new Text { text = "0 second delay" };
        script.scheduleType = new Text();
        script.SystemTime = new Text();
        script.debugText = new TextMesh();
        script.highlight = new Transform();
        return script;
    }

    // Presses the mouse for one input line, with the slider or toggle change it makes; false when
    // the line can't be read.
    private static bool Click(Script script, string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "delay" when int.TryParse(argument, out int delay):
                script.Sliderdelay.value = delay;
                return true;
            case "toggle" when int.TryParse(argument, out int i) && i >= 0 && i < script.toggles.Length:
                script.toggles[i].isOn = !script.toggles[i].isOn;
                return true;
            case "force":
                script.toggleForce.isOn = !script.toggleForce.isOn;
                return true;
            case "schedule" when argument != "":
                scheduleClicked = argument;
                return true;
        }
        return false;
    }

    public static void Main()
    {
        Script script = Scene();
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
        }) { IsBackground = true }.Start();

        script.gameObject.SendMessage("Awake");
        script.gameObject.SendMessage("Start");
        string shown = null;
        while (true)
        {
            // A click held on the last frame is let go on this one; a schedule button sets its label then.
            Input.mouseReleased = Input.mouseHeld;
            Input.mouseHeld = false;
            if (Input.mouseReleased && scheduleClicked != null)
            {
                script.scheduleType.text = scheduleClicked;
                scheduleClicked = null;
            }
            else if (!Input.mouseReleased && lines.TryDequeue(out string line))
            {
                Input.mouseHeld = Click(script, line);
            }
            script.gameObject.SendMessage("Update");
            if (script.SystemTime.text != shown)
            {
                shown = script.SystemTime.text;
                Console.WriteLine(shown + " | " + script.scheduleType.text + " | " + string.Join(", ", script.text.Select(row => row.text)) + " | highlight y " + script.highlight.position.y.ToString("0.000") + " | " + script.sliderText.text + " | " + script.debugText.text + " | bells " + string.Concat(script.toggles.Select(toggle => toggle.isOn ? 1 : 0)) + " force " + (script.toggleForce.isOn ? 1 : 0));
            }
            Thread.Sleep(1000 / Application.targetFrameRate);
        }
    }
}
