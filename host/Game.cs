using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using StandIns;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The host's part: starts the game as a fresh program would, runs its frames, passes on a person's
    /// taps and tells what the screen shows.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Starts the program: every static of the game and the engine is as a new process has it, the
        /// saved PlayerPrefs are read again, and frames run until the main scene has started.
        /// </summary>
        public static void Launch(HostSettings settings, Action<string> print = null)
        {
            ResetStatics(typeof(UnityEngine.Object).Assembly);
            ResetStatics(typeof(CrosswordGrid).Assembly);
            if (print != null) Device.onLog += print;
            UnityEngine.Screen.width = settings.width;
            UnityEngine.Screen.height = settings.height;
            Application.identifier = settings.bundleId;
            Application.version = settings.version;
            Application.persistentDataPath = settings.dataPath;
            Common.MoreGames.address = settings.moreGamesAddress;
            Scenes.Register(settings);
            Engine.LoadScene("Boot");
            Engine.Step();
            foreach (GameObject layout in Engine.Scene.Where(g => g.name.StartsWith("Layout") && g.activeSelf))
                Device.Log("screen", layout.name);
            if (!Engine.RunUntil(() => Engine.sceneName == "wordclimber", 60)) throw new InvalidOperationException("the main scene never loaded");
            Engine.Run(0.1f);
        }

        static void ResetStatics(Assembly assembly)
        {
            foreach (Type t in assembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition || t.IsEnum || t.IsDefined(typeof(CompilerGeneratedAttribute)) || t.Name.StartsWith("<")) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null) continue;
                // The runtime runs a static constructor once; a call of our own runs it again.
                var rerun = new DynamicMethod("rerun", null, null, t.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }

        public static void Wait(float seconds) { Engine.Run(seconds); }

        public static void Quit() { Engine.Quit(); }

        /// <summary>Taps a button by its object name; a tray letter gets pointer down, up and click, as a finger gives.</summary>
        public static bool Tap(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) return false;
            CrosswordGrid grid = CrosswordGrid.comp;
            CrosswordSelectionLetter letter = go.GetComponent<CrosswordSelectionLetter>();
            if (grid != null && letter != null && grid.SelectionLetterList.Contains(letter))
            {
                grid.ButtonDown(grid.SelectionLetterList.IndexOf(letter));
                grid.ButtonUp();
            }
            return Click(go.GetComponent<Button>());
        }

        static bool Click(Button button)
        {
            if (button == null || !button.interactable || !button.gameObject.activeInHierarchy) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>Taps the tile of the current word at this place, counted from 0.</summary>
        public static bool TapTile(int index)
        {
            List<CrosswordLetter> tiles = Tiles();
            return index >= 0 && index < tiles.Count && Click(tiles[index].button);
        }

        /// <summary>Taps, for each letter, the first tray tile that shows it and can be tapped.</summary>
        public static bool Type(string word)
        {
            foreach (char c in word.ToUpperInvariant())
            {
                CrosswordSelectionLetter free = CrosswordGrid.comp.SelectionLetterList.FirstOrDefault(l =>
                    l.gameObject.activeInHierarchy && l.isInteractable() && l.SelectedLetter == c);
                if (free == null || !Tap(free.name)) return false;
            }
            return true;
        }

        public static bool Slide(string name, float value)
        {
            Slider slider = GameObject.Find(name)?.GetComponent<Slider>();
            if (slider == null) return false;
            slider.value = value;
            return true;
        }

        /// <summary>The bright tiles of the word being solved, left to right and top to bottom.</summary>
        public static List<CrosswordLetter> Tiles()
        {
            if (CrosswordGrid.comp == null) return new List<CrosswordLetter>();
            return Engine.Scene.Where(go => go.activeInHierarchy && go.transform.parent == CrosswordGrid.comp.gridPanel.transform)
                .Select(go => go.GetComponent<CrosswordLetter>())
                .Where(l => l.panel.GetComponent<Image>().color.a == 1f)
                .OrderBy(l => ((RectTransform)l.transform).anchoredPosition.x)
                .ThenByDescending(l => ((RectTransform)l.transform).anchoredPosition.y).ToList();
        }

        /// <summary>The current word as shown: a letter or _ for each tile, ! after a tile marked wrong.</summary>
        public static string Word()
        {
            return string.Concat(Tiles().Select(l => (l.IsActive() ? l.letterImage.sprite.name : "_") + (l.error.gameObject.activeSelf ? "!" : "")));
        }

        /// <summary>The tray: a free letter in capitals, a used one in small letters, a discarded one as a dot.</summary>
        public static string Tray()
        {
            if (CrosswordGrid.comp == null) return "";
            return string.Concat(CrosswordGrid.comp.SelectionLetterList.Select(l =>
                !l.gameObject.activeSelf ? "." : l.isInteractable() ? l.SelectedLetter.ToString() : l.SelectedLetter.ToString().ToLowerInvariant()));
        }

        public static string Popup()
        {
            if (PopupController.comp == null) return "";
            return string.Join(", ", PopupController.comp.PopupObjects.Skip(1).Where(p => p.activeSelf).Select(p => p.name).Distinct());
        }

        public static string Text(string name) { return GameObject.Find(name)?.GetComponent<Text>()?.text; }

        /// <summary>What a person sees: each active text by object name, the word, the tray, the pop-up and the overlays.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in Engine.Scene.Where(g => g.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && text.text != "") sb.AppendLine(go.name + ": " + text.text.Replace("\r", "").Replace("\n", " / "));
                Slider slider = go.GetComponent<Slider>();
                if (slider != null) sb.AppendLine(go.name + ": " + slider.value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (CrosswordGrid.comp != null)
            {
                sb.AppendLine("Word: " + Word());
                sb.AppendLine("Tray: " + Tray());
                sb.AppendLine("Background: " + CrosswordGrid.comp.Background.GetComponent<Image>().sprite.name);
            }
            if (Popup() != "") sb.AppendLine("Pop-up: " + Popup());
            foreach (var overlay in Device.overlays) sb.AppendLine("[" + overlay.Key + "] " + overlay.Value);
            return sb.ToString();
        }
    }
}
