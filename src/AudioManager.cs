using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace OCD
{
    /// <summary>
    /// Single component reached through static methods. Initialize must run first and LoadSounds
    /// before any sound call, because every static member goes through the one stored instance.
    /// </summary>
    public class AudioManager : GameComponent
    {
        #region Fields

        // Static
        static AudioManager audioManager = null;

        // Dynamic
        SoundEffectInstance musicSound;
        /// <summary>
        /// Keyed by the second column of soundNames. Each key holds one SoundEffectInstance, so a
        /// sound cannot overlap with itself.
        /// </summary>
        Dictionary<string, SoundEffectInstance> soundBank;

        // Resources
        string[,] soundNames;

        // State
        bool isInitialized;

        #endregion

        #region Properties

        public static AudioManager Instance
        {
            get { return audioManager; }
        }
        /// <summary>
        /// Unknown names return null instead of throwing.
        /// </summary>
        public SoundEffectInstance this[string soundName]
        {
            get { return audioManager.soundBank.ContainsKey(soundName) ? audioManager.soundBank[soundName] : null; }
        }
        public static bool IsInitialized
        {
            get { return audioManager.isInitialized; }
        }

        #endregion

        #region Constructors

        private AudioManager(Game game)
            : base(game)
        {
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Calling this again replaces the stored instance. Adding it to Components ties it to the
        /// game's component lifetime.
        /// </summary>
        public static void Initialize(Game game)
        {
            audioManager = new AudioManager(game);
            game.Components.Add(audioManager);
        }
        public static void LoadSounds()
        {
            string contentPath = "Sounds/";

            // Column 0 is the asset name under Sounds/ and column 1 is the bank key. Keys must be
            // unique because Dictionary.Add throws on duplicates.
            audioManager.soundNames = new string[,] 
            {
                {"RotatingFire", "RotatingFire" },
                {"Fire", "Fire" },
                {"Spring", "Spring" },
                {"SpikeUp", "SpikeUp"}
            };

            // Populate the soundbank
            audioManager.soundBank = new Dictionary<string, SoundEffectInstance>();

            for (int i = 0; i < audioManager.soundNames.GetLength(0); ++i)
            {
                SoundEffect sound = audioManager.Game.Content.Load<SoundEffect>(
                    contentPath + audioManager.soundNames[i, 0]);
                audioManager.soundBank.Add(audioManager.soundNames[i, 1], sound.CreateInstance());
            }
            // Only set after every asset loaded. A failed Load throws before this, leaving
            // IsInitialized false.
            audioManager.isInitialized = true;
        }
        #endregion

        /// <summary>
        /// Call once per frame while music is playing, and only after PlayMusic has set a track.
        /// Each call drops the volume by 0.01, so from 1.0 it stops after about 96 calls (roughly
        /// 1.6 s at 60 updates per second). The second check keeps Volume above zero.
        /// </summary>
        public static void Fade()
        {
            if (audioManager.musicSound.Volume < 0.05f)
            {
                audioManager.musicSound.Stop();
            }
            else if (audioManager.musicSound.Volume - 0.01f > 0.0f)
            {
                audioManager.musicSound.Volume -= 0.01f;
            }
        }

        #region Sound Methods

        /// <summary>
        /// Play the specified sound key from the sound bank
        /// </summary>
        /// <param name="soundName">Sound key</param>
        /// 
        public static void PlaySound(string soundName)
        {
            if (audioManager.soundBank.ContainsKey(soundName))
            {
                audioManager.soundBank[soundName].Play();
            }
        }
        /// <summary>
        /// Play the specified sound key from the sound bank, and set it as repeating or not
        /// </summary>
        /// <param name="soundName">Sound key</param>
        /// <param name="isLooped">Repetiion value</param>
        public static void PlaySound(string soundName, bool isLooped)
        {
            if (audioManager.soundBank.ContainsKey(soundName))
            {
                // The loop flag stays on the shared instance, so it also applies to later
                // PlaySound(name) calls.
                if (audioManager.soundBank[soundName].IsLooped != isLooped)
                    audioManager.soundBank[soundName].IsLooped = isLooped;

                audioManager.soundBank[soundName].Play();
            }
        }
        /// <summary>
        /// Stop the specified sound key from the sound bank
        /// </summary>
        /// <param name="soundName">Sound key</param>
        /// 
        public static void StopSound(string soundName)
        {
            if (audioManager.soundBank.ContainsKey(soundName))
                audioManager.soundBank[soundName].Stop();
        }

        /// <summary>
        /// Stops all playing sounds in the soundBank
        /// </summary>
        public static void StopSounds()
        {
            foreach (SoundEffectInstance instance in audioManager.soundBank.Values)
            {
                if (instance.State != SoundState.Stopped)
                {
                    instance.Stop();
                }
            }
        }
        /// <summary>
        /// Checks if any sounds from the SoundBank are playing
        /// </summary>
        /// <returns>Boolean determining if the sounds are playing</returns>
        public static bool AreSoundsPlaying()
        {
            // Iterate throught soundBank
            foreach (SoundEffectInstance instance in audioManager.soundBank.Values)
            {
                if (instance.State == SoundState.Playing)
                {
                    return true;
                }
            }
            // Returns false otherwise
            return false;
        }
        /// <summary>
        /// Pauses or resumes the sounds in the SoundBank
        /// </summary>
        /// <param name="resumeSounds">Boolean when true will resume sounds and when false pauses the sounds</param>
        public static void PauseResumeSounds(bool resumeSounds)
        {
            // Resuming acts only on Paused instances and pausing acts only on Playing ones.
            // Stopped sounds are never touched.
            SoundState checkState = resumeSounds ? SoundState.Paused : SoundState.Playing;
            foreach (SoundEffectInstance instance in audioManager.soundBank.Values)
            {
                if (instance.State == checkState)
                {
                    if (resumeSounds)
                    {
                        instance.Resume();
                    }
                    else
                    {
                        instance.Pause();
                    }
                }

            }
        }

        #endregion

        #region Back Ground Music

        /// <summary>
        /// Method which sets a song and ensures that it is looping
        /// </summary>
        /// <param name="musicSoundName">Music sound to play</param>
        public static void PlayMusic(string musicSoundName)
        {
            // Stops any music that is playing
            if (audioManager.musicSound != null)
                audioManager.musicSound.Stop(true);

            // Checks if music is valid, and plays it if it is
            if (audioManager.soundBank.ContainsKey(musicSoundName))
            {
                // Music is the same instance as the bank entry. StopSounds and PauseResumeSounds
                // therefore affect it too, and a volume lowered by Fade carries into later plays
                // of that key. For an unknown name the old track is still stopped.
                audioManager.musicSound = audioManager.soundBank[musicSoundName];

                // Enure that the song is looping
                if (!audioManager.musicSound.IsLooped)
                    audioManager.musicSound.IsLooped = true;

                audioManager.musicSound.Play();
            }
        }

        #endregion

        #region IDisposable Methods

        /// <summary>
        /// Disposes every bank instance, including the one held as music. Exceptions from disposal
        /// are swallowed so shutdown carries on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                try
                {
                    if (disposing)
                    {
                        foreach (KeyValuePair<string, SoundEffectInstance> instance in soundBank)
                        {
                            instance.Value.Dispose();
                        }

                        soundBank.Clear();
                        soundBank = null;
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
