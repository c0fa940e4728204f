/*
 * Runs the game from a console: it reads the settings, launches with a log printer, prints the
 * first screen, then turns each input line into a call on Game, Device or Engine until quit or the
 * end of input. After a successful command other than wait, show or help, the game runs another
 * tenth of a second, so its effect shows before the next line.
 */
using System;
using System.Globalization;
using StandIns;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        const string Help = @"Commands:
  tap NAME          tap a button by its object name (Letter0..Letter11 are the tray)
  type WORD         tap the tray letters of WORD in turn
  tile N            tap tile N (from 0) of the word being solved
  slide NAME VALUE  move a slider (MusicVolumeSlider, SFXVolumeSlider) to VALUE (0 to 1)
  press BUTTON      press a button of the alert that is open
  close             close the video that is playing
  wait SECONDS      let the game run
  focus off|on      the game loses or regains focus
  show              print the screen
  quit              quit (PlayerPrefs are saved)";

        public static void Main(string[] args)
        {
            HostSettings settings = HostSettings.Parse(args);
            Console.WriteLine("Word puzzle on a " + settings.width + "x" + settings.height + " screen, saving in " + settings.dataPath);
            // State of the log printer kept between calls: the last line printed and the frame it
            // came in.
            string last = null;
            int lastFrame = -1;
            Game.Launch(settings, line =>
            {
                // A sound played several times in one frame is heard once.
                if (line == last && Engine.frameCount == lastFrame) return;
                last = line;
                lastFrame = Engine.frameCount;
                Console.WriteLine("  " + line);
            });
            Game.Wait(1f);
            Console.Write(Game.Screen());
            Console.WriteLine("Type help for the commands.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // This gives at most two parts, the command and the rest, so tap and type get
                // their argument whole; slide splits the rest again.
                string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                string arg = words.Length > 1 ? words[1].Trim() : "";
                bool ok = true;
                switch (words[0])
                {
                    case "tap": ok = Game.Tap(arg); break;
                    case "type": ok = Game.Type(arg); break;
                    case "tile": ok = int.TryParse(arg, out int tile) && Game.TapTile(tile); break;
                    case "slide":
                        string[] parts = arg.Split(' ');
                        // This needs exactly two parts, so a double space fails. The value is read
                        // with the invariant culture, so 0.5 works on any locale.
                        ok = parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && Game.Slide(parts[0], value);
                        break;
                    case "press": ok = Device.Press(arg); break;
                    // This succeeds only when a playing video has set a close action.
                    case "close": ok = Device.closeVideo != null; Device.closeVideo?.Invoke(); break;
                    case "wait": ok = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds); if (ok) Game.Wait(seconds); break;
                    case "focus": ok = arg == "on" || arg == "off"; if (ok) Engine.SetFocus(arg == "on"); break;
                    case "show": Console.Write(Game.Screen()); break;
                    case "quit": Game.Quit(); return;
                    case "help": Console.WriteLine(Help); break;
                    default: ok = false; break;
                }
                // Any false result prints this and lets no time pass: an unknown command, a bad
                // number, or a tap that found nothing.
                if (!ok) Console.WriteLine("nothing happened: " + line.Trim());
                else if (words[0] != "wait" && words[0] != "show" && words[0] != "help") Game.Wait(0.1f);
            }
            // Reaching the end of input quits the same way as the quit command.
            Game.Quit();
        }
    }
}
