/*
 * Plays music and sound effects by clip name, looking them up in the inspector lists musics and
 * sounds. Each music track gets its own looping child AudioSource, named after the clip, which is
 * created on first play and reused afterwards. Sounds are played once at a point. The on/off
 * switches are stored in PlayerPrefs under "music" and "sound", and both read as off until set to
 * 1, because GetInt returns 0 for a missing key.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rooster
{
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Instance fills this on first access; it stays null if the scene has no SoundManager,
        /// since nothing creates one.
        /// </summary>
        public static SoundManager ins;

        [Range(0, 1)]
        public float volume = 1;

        [Range(0, 1)]
        public float volumeMusic = 1;

        public bool debugLevel;

        public List<AudioClip> musics;
        public List<AudioClip> sounds;
        List<AudioSource> musicList = new List<AudioSource>();

        public static SoundManager Instance
        {
            get
            {
                if (ins == null)
                {
                    ins = FindObjectOfType<SoundManager>();
                }
                return ins;
            }
        }

        //--------Music----------
        public void PlayMusic(string musicName)
        {
            PlayMusic(musicName, false);
        }

        public void PlayMusic(string musicName, bool isReload)
        {
            if (!IsMusicOn)
            {
                if (debugLevel)
                    Debug.Log("[SoundManager.class] - Is Music Off : " + musicName);
                return;
            }

            // SingleOrDefault throws if two clips share this name; an unknown name does nothing.
            AudioClip clipMusic = musics.SingleOrDefault(d => d.name == musicName);
            if (clipMusic == null)
                return;
            // Without isReload, every existing track stops first so only the requested one plays;
            // with isReload the others keep playing alongside it.
            if (musicList.Count > 0 && !isReload)
            {
                foreach (var source in musicList)
                {
                    source.Stop();
                }
            }

            // Sources are matched by their GameObject name, which is set to the clip name when the
            // source is created.
            AudioSource existSource = musicList.SingleOrDefault(d=>d.name == clipMusic.name);
            if (existSource != null)
            {
                // A source that is already playing is left alone, so calling PlayMusic again for
                // the same track does not rewind it.
                if (!existSource.isPlaying)
                {
                    existSource.Play();
                    existSource.loop = true;
                }
                return;
            }

            var objMusic = new GameObject(clipMusic.name);
            objMusic.AddComponent<AudioSource>();
            objMusic.transform.parent = transform;
            var audioSource = objMusic.GetComponent<AudioSource>();
            audioSource.clip = clipMusic;
            audioSource.loop = true;
            // volumeMusic is applied only when a source is created; changing it later does not
            // affect existing tracks.
            audioSource.volume = volumeMusic;
            audioSource.Play();
            musicList.Add(audioSource);
        }

        public void StopMusic(string music)
        {
            if (musicList.Count > 0)
            {
                // Stops the source without removing it, so a later PlayMusic of this track reuses
                // it.
                AudioSource source = musicList.SingleOrDefault(d => d.name == music);
                if (source != null)
                {
                    source.Stop();
                }
            }
        }

        public void StopAllMusic()
        {
            if (musicList.Count > 0)
            {
                foreach (var source in musicList)
                {
                    source.Stop();
                }
            }
        }

        public void MusicOn()
        {
            // Turning music on only stores the setting; no track starts until PlayMusic is called.
            PlayerPrefs.SetInt("music", 1);
        }

        public void MusicOff()
        {
            StopAllMusic();
            PlayerPrefs.SetInt("music", 0);
        }

        public bool IsMusicOn
        {
            get { return PlayerPrefs.GetInt("music") == 1; }
        }

        //--------Sound----------

        public void PlaySound(string soundName)
        {
            // The volume field is the default here; in the three-argument overload, the parameter
            // of the same name hides the field.
            PlaySound(soundName, Vector3.zero, volume);
        }

        public void PlaySound(string soundName, float volume)
        {
            PlaySound(soundName, Vector3.zero, volume);
        }

        public void PlaySound(string soundName, Vector3 position, float volume)
        {
            if (!IsSoundOn)
            {
                if (debugLevel)
                    Debug.Log("[SoundManager.class] - Is Sound Off : " + soundName);
                return;
            }
            // An unknown name plays nothing; duplicate names make SingleOrDefault throw.
            var clipSound = sounds.SingleOrDefault(d => d.name == soundName);
            // PlayClipAtPoint creates a temporary AudioSource at the position that removes itself
            // when the clip ends; the two shorter overloads play at the world origin.
            if (clipSound != null)
                AudioSource.PlayClipAtPoint(clipSound, position, volume);
        }

        public void SoundOn()
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        public void SoundOff()
        {
            // SoundOff only blocks later PlaySound calls; clips already playing run to the end.
            PlayerPrefs.SetInt("sound", 0);
        }

        public bool IsSoundOn
        {
            get { return PlayerPrefs.GetInt("sound") == 1; }
        }
    }
}
