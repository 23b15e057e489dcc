// The start: plays the engine's part for the scene "Game", reading a player's input from standard
// input, one command a line, and printing after each what the player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Example
{
    /// <summary>
    /// Reads commands until standard input ends; a line that fails prints an error and changes
    /// neither the frame nor heard.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var game = new Game();
            // One event object serves every hover call.
            var pointer = new PointerEventData();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces are dropped and words past the second are ignored, so '  enter
                // door x' acts as enter door.
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                // With no second word the name is empty, so a lookup throws KeyNotFoundException
                // and Switch or float.Parse throws FormatException; both are reported as errors.
                var name = words.Length > 1 ? words[1] : "";
                try
                {
                    switch (words[0])
                    {
                        case "enter": game.hovers[name].OnPointerEnter(pointer); break;
                        case "exit": game.hovers[name].OnPointerExit(pointer); break;
                        // These only set the held flag that GetMouseButton returns; nothing reads
                        // it until the next frame.
                        case "press": Input.MouseButtons[0] = true; break;
                        case "release": Input.MouseButtons[0] = false; break;
                        case "drag": game.hovers[name].OnBeginDrag(pointer); break;
                        case "drop": game.hovers[name].OnEndDrag(pointer); break;
                        case "dragging": game.mouseManager.OnDraggingActivated(Switch(name)); break;
                        case "hide": game.objects[name].SetActive(false); break;
                        case "activate": game.quests[name].Activate(); break;
                        case "complete": game.quests[name].Complete(); break;
                        case "zoom": game.zoom.OnActivated(Switch(name)); break;
                        case "pickup": game.inventoryManager.Add(game.items[name]); break;
                        case "open": game.log.Open(); break;
                        case "close": game.log.Close(); break;
                        case "restart": game.finish.RestartGame(); break;
                        // Invariant culture makes 1.5 parse the same on any locale.
                        case "wait": game.Wait(float.Parse(name, CultureInfo.InvariantCulture)); break;
                        default: throw new FormatException();
                    }
                }
                catch (Exception e) when (e is KeyNotFoundException || e is FormatException)
                {
                    Console.WriteLine($"error: '{line}' is no command, or names nothing in the scene");
                    continue;
                }
                // A wait runs its own frames; any other command is followed by one.
                if (words[0] != "wait")
                    Engine.Frame(Game.Step);
                Console.WriteLine(game.Describe());
                // Cleared only after a printed line, so each line shows the events since the
                // previous one.
                game.heard.Clear();
            }
        }

        /// <summary>
        /// in and on give true, out and off give false; any other word, as in zoom up, throws
        /// FormatException.
        /// </summary>
        private static bool Switch(string word) => word == "in" || word == "on" ? true
            : word == "out" || word == "off" ? false : throw new FormatException();
    }
}
