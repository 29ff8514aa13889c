/*
 * Starts a scene fade by creating a GameObject named Fader with a Fader component and setting its
 * scene, colour, damping and start flag.
 */
using UnityEngine;

public static class Initiate
{
    public static void Fade(string scene, Color col, float damp)
    {
        GameObject init = new GameObject();
        init.name = "Fader";
        init.AddComponent<Fader>();
        Fader fad = init.GetComponent<Fader>();
        fad.fadeDamp = damp;
        fad.fadeScene = scene;
        fad.fadeColor = col;
        fad.start = true;

    }
}
