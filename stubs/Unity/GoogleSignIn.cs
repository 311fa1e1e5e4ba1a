// Stands in for the Google Sign-In Unity plug-in's sample script (SignInSample.GoogleSignIn_Main): only the instance and sign-out.
using UnityEngine;

namespace SignInSample
{
    public class GoogleSignIn_Main : MonoBehaviour
    {
        public static GoogleSignIn_Main instance;
        public bool signedOut; // set by OnSignOut (the host reads it)

        void Awake()
        {
            instance = this;
        }

        public void OnSignOut()
        {
            signedOut = true;
        }
    }
}
