// Stands in for the Unity editor/player that drives the scripts: the host API the tests and the example use to build scenes, run
// frames and deliver the messages Unity's physics, input and animation systems would send.
using System;
using System.Linq;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // Destroys every object (DontDestroyOnLoad ones and prefabs too, no messages sent); clears PlayerPrefs, Input, time
        // (Time.time = 0, timeScale = 1), Physics.gravity, scenes, Photon state (incl. sent RPCs and prefabs)
        // and Ads state.
        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Time.Reset();
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            SceneManager.Reset();
            PhotonNetwork.Reset();
            Advertisement.Reset();
            SignInSample.GoogleSignIn_Main.instance = null;
        }

        // One frame: pending scene load, time advance (Time.deltaTime = dt * timeScale), async loads, Start of new scripts,
        // FixedUpdate (once a frame), Update, a wait for the WWW requests in flight (so a yielded WWW is done by the next frame),
        // coroutines (yield null / WaitForSeconds due / WWW or AsyncOperation done), Invokes due,
        // OnAnimatorIK (objects with an enabled Animator), LateUpdate, WaitForEndOfFrame, deferred Destroy, scene load requested
        // in the frame. Exceptions thrown by game code propagate to the caller.
        public static void Frame(float dt = 0.02f) => Engine.Frame(dt);

        // Frames covering that much unscaled time.
        public static void Run(float seconds, float dt = 0.02f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < n; i++) Frame(dt);
        }

        // Frames until done() holds (checked before each frame) or maxSeconds of unscaled time have run; returns done().
        public static bool RunUntil(Func<bool> done, float maxSeconds = 30f, float dt = 0.02f)
        {
            for (double t = 0; !done(); t += dt)
            {
                if (t >= maxSeconds - 1e-6) return done();
                Frame(dt);
            }
            return true;
        }

        // Unity's SendMessage (also how animation events arrive): calls the method, any visibility, on every active and enabled
        // script of go that has it.
        public static void Send(GameObject go, string method, params object[] args)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Call(mb, method, args);
        }

        // OnTriggerEnter(collider) on every script of receiver's object (disabled scripts too, as in Unity). other: a Collider,
        // or the Collider of other's object. Nothing happens, as with Unity's physics, when either object is inactive, the other
        // collider is disabled, or the receiver has colliders and all are disabled (or receiver is itself a disabled Collider).
        public static void Trigger(Component receiver, Component other)
        {
            var col = other as Collider ?? other.GetComponent<Collider>();
            if (col is null) throw new ArgumentException("Host.Trigger: '" + other.name + "' has no Collider");
            var go = receiver.gameObject;
            if (!Touches(go, col.gameObject) || !col.enabled || receiver is Collider rc && !rc.enabled) return;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                if (mb.awoken && !mb.destroyed) Engine.Call(mb, "OnTriggerEnter", col);
        }

        // OnCollisionEnter(Collision with gameObject = other) on every script of receiver, under the same conditions as Trigger.
        public static void Collide(GameObject receiver, GameObject other)
        {
            if (!Touches(receiver, other)) return;
            var c = new Collision { gameObject = other, collider = other.GetComponents<Collider>().FirstOrDefault(x => x.enabled) };
            foreach (var mb in receiver.GetComponents<MonoBehaviour>())
                if (mb.awoken && !mb.destroyed) Engine.Call(mb, "OnCollisionEnter", c);
        }

        static bool Touches(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy) return false;
            foreach (var g in new[] { a, b })
            {
                var cols = g.GetComponents<Collider>();
                if (cols.Length > 0 && !cols.Any(x => x.enabled)) return false;
            }
            return true;
        }

        // OnMouseDown on the active and enabled scripts of go.
        public static void MouseDown(GameObject go) => Send(go, "OnMouseDown");

        // A prefab asset: add components and set fields on it (no messages); objects parented under it become part of it.
        // Not found by Find/FindObjectOfType; Object.Instantiate(prefab) makes the live copy.
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name, false) { isAsset = true };
            g.components.Add(new Transform { go = g });
            Engine.assets.Add(g);
            return g;
        }

        // Names a prefab for PhotonNetwork.Instantiate(name, ...).
        public static void RegisterPrefab(string name, GameObject prefab) { PhotonNetwork.prefabs[name] = prefab; }

        // Makes the local player a client (ID 2) of a master client that is another player (ID 1), until Reset.
        public static void PhotonClient() => PhotonNetwork.MakeClient();

        // The build list (index = position). The active scene becomes the first one (without loading it) until a scene is loaded.
        public static void SetScenes(params string[] buildOrder) => SceneManager.SetBuild(buildOrder);
    }
}
