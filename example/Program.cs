/*
 * Sends engine log lines to the console, resets the engine with a saves file beside the program,
 * registers the game's start and loads its first scene. It then runs 0.1 s so that scene is live
 * before the first prompt. Each input line is split into words: the first word picks an Engine
 * call and Number parses any numeric arguments. After every command the engine runs one more
 * frame. The loop ends on "quit", at end of input, or when the engine requests a quit, and
 * Engine.Quit runs on each of these exits.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host: starts the engine stand-in's frame loop on the game's start, turns typed commands into
/// input, and prints what is on screen, each log line and each URL opened.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Every log line is prefixed with an indented bar, which keeps it apart from command
        // output and prompts.
        Engine.OnLog += line => Console.WriteLine("  | " + line);
        // The saves path is built from the app's base directory, so it does not depend on the
        // working directory the program was started from.
        Engine.Reset(Path.Combine(AppContext.BaseDirectory, "saves.json"));
        GameStart.Register();
        Engine.LoadScene(GameStart.FirstScene);
        Engine.Run(0.1f);
        Console.WriteLine("Commands: click <path>, drag <slider path> <value>, down <x> <y>, up, key Escape, pause, resume, wait <seconds>, look, quit");

        string line;
        // A null from ReadLine means input has ended (for example, piped input runs out), which
        // ends the loop just like a quit request.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries stops repeated spaces from producing empty words. A blank line
            // gives zero words and is skipped without running a frame.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "click":
                    // The length test runs first, so "click" with no path never reaches
                    // Engine.Click and reports nothing to click.
                    if (words.Length < 2 || !Engine.Click(words[1]))
                    {
                        Console.WriteLine("nothing to click there");
                    }
                    break;
                case "drag":
                    // A value that is missing or fails to parse becomes 0, so "drag SliderSound
                    // abc" drags that slider to 0.
                    if (words.Length < 3 || !Engine.Drag(words[1], Number(words, 2)))
                    {
                        Console.WriteLine("no slider to drag there");
                    }
                    break;
                case "down":
                    // Missing coordinates also fall back to 0, so a bare "down" presses at (0, 0).
                    Engine.PointerDown(Number(words, 1), Number(words, 2));
                    break;
                case "up":
                    Engine.PointerUp();
                    break;
                case "key":
                    KeyCode key;
                    // Only a key release is sent. A name that is not a KeyCode member is ignored
                    // without any message.
                    if (words.Length > 1 && Enum.TryParse(words[1], out key))
                    {
                        Engine.KeyUp(key);
                    }
                    break;
                case "pause":
                case "resume":
                    // Both words share one call; the flag is true only for "pause".
                    Engine.ApplicationPause(words[0] == "pause");
                    break;
                case "wait":
                    // "wait 2" runs two seconds, and the loop then adds one more frame after it.
                    Engine.Run(Number(words, 1));
                    break;
                case "look":
                    Console.Write(Engine.Describe());
                    break;
                case "quit":
                    // The return skips both the trailing frame and the Quit below, because Quit
                    // has just been called.
                    Engine.Quit();
                    return;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            // Each command takes effect in the next frame, as input does.
            Engine.Run(Engine.FrameTime);
        }
        // Reached only when input ends or the engine asked to quit.
        Engine.Quit();
    }

    /// <summary>
    /// Returns words[index] as a float parsed with the invariant culture, so "0.5" reads the same
    /// on any machine. An index past the end, or text that is not a number, gives 0.
    /// </summary>
    static float Number(string[] words, int index)
    {
        float value;
        return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
    }
}
