// Stands in for the engine's application and its frame loop: the levels that the host builds,
// loading and quitting, coroutines, and each frame's messages sent by name in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class AsyncOperation {
        public float progress;
    }

    public class WaitForSeconds {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application {
        public static bool quit;
        static Action[] levels;
        static int? nextLevel;
        static AsyncOperation loading;
        static int frame;
        static GameObject hover, pressed;
        static readonly List<(IEnumerator routine, int frame, float wake)> routines = new List<(IEnumerator, int, float)>();

        /// <summary>The host's start: the builders of its levels, and the one to run first.</summary>
        public static void Start(int level, params Action[] builders) {
            levels = builders;
            quit = false;
            Time.time = Time.realtimeSinceStartup = 0;
            Screen.showCursor = true;
            Input.Clear();
            LoadLevel(level);
        }

        public static void Quit() {
            quit = true;
            Debug.Log("quit");
        }

        /// <summary>The level replaces the running one at the end of this frame.</summary>
        public static AsyncOperation LoadLevelAsync(int index) {
            nextLevel = index;
            return loading = new AsyncOperation();
        }

        static void LoadLevel(int index) {
            GameObject.scene.Clear();
            routines.Clear();
            hover = pressed = null;
            nextLevel = null;
            levels[index]();
            if (loading != null) loading.progress = 1;
            Debug.Log("level " + index + " loaded");
        }

        internal static void Resume(IEnumerator routine) {
            if (routine.MoveNext())
                routines.Add((routine, frame, routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0));
        }

        public static void Frame(float deltaTime) {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.BeginFrame();
            List<MonoBehaviour> scripts = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started)) {
                script.started = true;
                script.Send("Start");
            }
            MouseMessages();
            scripts.ForEach(s => s.Send("Update"));
            foreach (var waiting in routines.Where(r => r.frame < frame && Time.time >= r.wake).ToList()) {
                routines.Remove(waiting);
                Resume(waiting.routine);
            }
            scripts.ForEach(s => s.Send("LateUpdate"));
            GUI.drawn.Clear();
            scripts.ForEach(s => s.Send("OnGUI"));
            Input.EndFrame();
            if (nextLevel is int level) LoadLevel(level);
        }

        /// <summary>The object under the pointer gets OnMouseOver, and OnMouseExit once it leaves; a
        /// left press on it sends OnMouseDown, OnMouseDrag while held, and OnMouseUp on release.</summary>
        static void MouseMessages() {
            GameObject over = null;
            if (Camera.main) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit)) over = hit.collider.gameObject;
            }
            if (hover && hover != over) hover.Send("OnMouseExit");
            hover = over;
            if (over) {
                over.Send("OnMouseOver");
                if (Input.GetMouseButtonDown(0)) (pressed = over).Send("OnMouseDown");
            }
            if (!pressed) return;
            if (Input.GetMouseButton(0)) pressed.Send("OnMouseDrag");
            else {
                pressed.Send("OnMouseUp");
                pressed = null;
            }
        }
    }
}
