using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the game's scenes on the engine stand-in, a line of standard input at a time: an optional
/// frame count, then what is held for those frames (RB_1, Horizontal_1=-1, Start). After each line
/// it shows what a player would see and hear.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Begin("Menu");
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            bool counted = words.Length > 0 && int.TryParse(words[0], out frames);
            Host.Run(counted ? frames : 1, words.Skip(counted ? 1 : 0).ToArray());
            Show();
        }
    }

    static void Show()
    {
        Console.WriteLine(FormattableString.Invariant($"t={Time.time:F2} scene={SceneManager.GetActiveScene().name} overlay={Host.Overlay.a:F2} coins={coin.coins}"));
        foreach (var gameObject in Host.Objects.Where(o => o.activeSelf))
        {
            var parts = new List<string> { "  " + gameObject.name, gameObject.transform.position.ToString() };
            var renderer = gameObject.GetComponent<Renderer>();
            if (renderer != null) parts.Add($"colour={renderer.material.color} offset={renderer.material.mainTextureOffset}");
            var audio = gameObject.GetComponent<AudioSource>();
            if (audio != null) parts.Add(FormattableString.Invariant($"clip={audio.clip?.name} volume={audio.volume:F2} pitch={audio.pitch:F2} playing={audio.isPlaying}"));
            var animator = gameObject.GetComponent<Animator>();
            if (animator != null && animator.GetBool("Launching")) parts.Add("Launching");
            var damage = gameObject.GetComponent<CharacterDamage>();
            if (damage != null) parts.Add($"shield={damage.ShieldPercentage}%");
            var checker = gameObject.GetComponent<VictoryChecker>();
            if (checker != null) parts.Add($"victory={checker.Victory}");
            Console.WriteLine(string.Join(" ", parts));
        }
    }
}
