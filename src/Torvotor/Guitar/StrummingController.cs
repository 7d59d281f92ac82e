/*
 * Turns a button press into a looping strumming pattern on the ChordsModeController, timing each
 * row against AudioSettings.dspTime and checking the clock once per frame. PlayStrumming takes a
 * pattern from the shared StrummingModel and resets the indices and clocks. It then starts one of
 * three coroutines by name, so the next press can stop it by name. Releasing the button stops all
 * playback and lifts string suppression. Tempo is read from the settings at Awake and applied to
 * the model again when a settings change alters it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Torvotor.Guitar
{
    /// <summary>
    /// Plays the loaded strumming patterns in time using the audio DSP clock. Each pattern row is
    /// [delay after the previous row's start in seconds, delay of its end after the previous row's
    /// end, string index]. A string index of -1 plays nothing and -2 plays a random strumming effect.
    /// </summary>
    public class StrummingController : MonoBehaviour
    {
        Settings settings;
        ChordsModeController controller;
        StrummingModel strummingModel;

        //Metrum Stuff
        double nextTime;
        /// <summary>
        /// DSP time of the next string stop in PlayWithSuppress, advanced by each row's end delay.
        /// </summary>
        double stopTime;
        /// <summary>
        /// Index of the next row to play; currentSuppressIndex is the next row to stop.
        /// </summary>
        int currentStrummingIndex;
        int currentSuppressIndex;
        /// <summary>
        /// The model's own list, so a tempo change rewrites the timings of a pattern that is
        /// already playing.
        /// </summary>
        List<double[]> activeStrummingPattern;
        
        // TestStuff
        bool playInactiveStrings = false;
        void Awake()
        {
            settings = GameManager.Instance.Settings;
            controller = GetComponent<ChordsModeController>();
            strummingModel = GameManager.Instance.StrummingModel;

            UpdateTempo(settings.GetIntValue(Settings.SettingsValuesNames.Tempo));
        }
        void OnEnable()
        {
            Settings.OnSettingsChange += OnTempoChange;
        }
        void OnDisable()
        {
            Settings.OnSettingsChange -= OnTempoChange;
        }
        void OnTempoChange()
        {
            // Settings change events fire for any setting, so the model is rebuilt only when the
            // stored tempo differs from the model's.
            if (settings.GetIntValue(Settings.SettingsValuesNames.Tempo)!=strummingModel.tempo)
            {
                UpdateTempo(settings.GetIntValue(Settings.SettingsValuesNames.Tempo));
            }
        }
        public void UpdateTempo(int tempo)
        {
            strummingModel.UpdateTempo(tempo);
        }
        /// <summary>
        /// Button 1 plays pattern 0 with string stopping, 2 plays pattern 1 plainly and 3 plays
        /// pattern 2 as fingering; button 4 only suppresses strings until release.
        /// </summary>
        public void ButtonClick(string buttonName)
        {
            switch (buttonName)
            {
                case ("Strumming1Button"):
                    // Set before PlayStrumming because it selects the coroutine there and is
                    // passed to every PlayString call.
                    playInactiveStrings = false;
                    PlayStrumming(0, true);
                    break;
                case ("Strumming2Button"):
                    playInactiveStrings = false;
                    PlayStrumming(1);
                    break;
                case ("Strumming3Button"):
                    playInactiveStrings = true;
                    PlayStrumming(2);
                    break;
                case ("Strumming4Button"):
                    controller.SuppressStrings(true);
                    break;
                case ("Strumming5Button"):
                    break;
                default:
                    break;
            }
        }
        public void ButtonReleased()
        {
            // Stops whichever playback coroutine is running.
            StopAllCoroutines();
            controller.SuppressStrings(false);
        }
        void PlayStrumming(int strummingID, bool isWithSuppress=false)
        {
            // Stopping by name works because these coroutines are started by name; any earlier
            // playback ends before the indices and clocks are reset.
            StopCoroutine("PlayFingering");
            StopCoroutine("PlayWithSuppress");
            StopCoroutine("Play");
            activeStrummingPattern = strummingModel.GetStrummingPattern(strummingID);
            currentStrummingIndex = 0;
            currentSuppressIndex = 0;
            // Row 0's end delay counts from the pattern start, so the first stop falls at row 0's
            // end measured from now.
            stopTime = AudioSettings.dspTime + activeStrummingPattern[currentStrummingIndex][1];
            // With nextTime set to now, row 0 plays on the first frame whatever its delay.
            nextTime = AudioSettings.dspTime;

            // playInactiveStrings takes precedence over isWithSuppress.
            if (playInactiveStrings)
            {
                StartCoroutine("PlayFingering");
            }
            else if (isWithSuppress)
            {
                StartCoroutine("PlayWithSuppress");
            }
            else
            {
                StartCoroutine("Play");
            }
        }
        IEnumerator Play()
        {
            while (true)
            {
                // nextTime is the scheduled time of the row at currentStrummingIndex; nothing
                // happens until the DSP clock reaches it.
                if (AudioSettings.dspTime >= nextTime)
                {
                    if (activeStrummingPattern[currentStrummingIndex][2] == -2)
                    {
                        controller.PlayRandomStrummingEffect();
                    }
                    else if (activeStrummingPattern[currentStrummingIndex][2]!=-1)
                    {
                        controller.PlayString((int)activeStrummingPattern[currentStrummingIndex][2], playInactiveStrings);
                        if (activeStrummingPattern[currentStrummingIndex][1]>0)
                        {
                        
                        }
                    }
                    currentStrummingIndex++;
                    // At the end of the pattern the clock is re-anchored to now, so after the
                    // finishing row the first row waits its own delay and lateness does not carry
                    // into the next pass.
                    if (currentStrummingIndex>=activeStrummingPattern.Count)
                    {
                        currentStrummingIndex = 0;
                        stopTime = AudioSettings.dspTime + activeStrummingPattern[currentStrummingIndex][1];
                        nextTime = AudioSettings.dspTime;
                    }
                    // Catches up, in the same frame, every following row whose time has already
                    // passed, which is how zero-delay rows sound together: with delays 0.6, 0.4,
                    // 0, 0 the second row plays 0.4 s after the first and the next two follow in
                    // that frame.
                    while (AudioSettings.dspTime >= (activeStrummingPattern[currentStrummingIndex][0]+nextTime))
                    {
                        nextTime += activeStrummingPattern[currentStrummingIndex][0];
                        if (activeStrummingPattern[currentStrummingIndex][2] == -2)
                        {
                            controller.PlayRandomStrummingEffect();
                        }
                        else if (activeStrummingPattern[currentStrummingIndex][2] != -1)
                        {
                            controller.PlayString((int)activeStrummingPattern[currentStrummingIndex][2], playInactiveStrings);
                            if (activeStrummingPattern[currentStrummingIndex][1]>0)
                            {
                            }
                        }
                        currentStrummingIndex++;
                        if (currentStrummingIndex >= activeStrummingPattern.Count)
                        {
                            currentStrummingIndex = 0;
                            stopTime = AudioSettings.dspTime + activeStrummingPattern[currentStrummingIndex][1];
                            nextTime = AudioSettings.dspTime;
                        }
                    }
                    // Schedules the row now at currentStrummingIndex.
                    nextTime += activeStrummingPattern[currentStrummingIndex][0];
                }
                yield return 0;
            }
                   
        }

        /// <summary>
        /// Runs the same start clock as Play but does not re-anchor it at the pattern end. A second
        /// clock, stopTime with currentSuppressIndex, walks the same rows by their end delays and
        /// stops each row's string when its end arrives. Both columns of a pattern sum to the time
        /// of bar 3, so the two clocks advance equally per pass and do not drift apart.
        /// </summary>
        IEnumerator PlayWithSuppress()
        {
            while (true)
            {
                if (AudioSettings.dspTime >= nextTime)
                {
                    if (currentStrummingIndex == 0)
                    {
                        print("start pattern1");
                    }
                    if (activeStrummingPattern[currentStrummingIndex][2]!=-1)
                    {
                        controller.PlayString((int)activeStrummingPattern[currentStrummingIndex][2], playInactiveStrings);
                    }
                    currentStrummingIndex++;
                    if (currentStrummingIndex >= activeStrummingPattern.Count)
                    {
                        currentStrummingIndex = 0;
                        print("end pattern1");
                    }
                    while (AudioSettings.dspTime >= (activeStrummingPattern[currentStrummingIndex][0] + nextTime))
                    {
                        nextTime += activeStrummingPattern[currentStrummingIndex][0];
                        if (currentStrummingIndex == 0)
                        {
                            print("start pattern1");
                        }
                        if (activeStrummingPattern[currentStrummingIndex][2] != -1)
                        {
                            controller.PlayString((int)activeStrummingPattern[currentStrummingIndex][2], playInactiveStrings);
                        }
                        currentStrummingIndex++;
                        if (currentStrummingIndex >= activeStrummingPattern.Count)
                        {
                            currentStrummingIndex = 0;
                            print("end pattern2");
                        }
                    }
                    nextTime += activeStrummingPattern[currentStrummingIndex][0];
                }


                // Same catch-up scheme as the start clock, applied to ends; e.g. rows starting at
                // 0 and 0.6 s, each 0.3 s long, have end delays 0.3 and 0.6 and stop at 0.3 and
                // 0.9 s.
                if (AudioSettings.dspTime >= stopTime)
                {

                    if (activeStrummingPattern[currentSuppressIndex][2] != -1)
                    {
                        controller.StopString((int)activeStrummingPattern[currentSuppressIndex][2]);
                    }
                    
                    currentSuppressIndex++;
                    if (currentSuppressIndex >= activeStrummingPattern.Count)
                    {
                        currentSuppressIndex = 0;
                    }
                    while (AudioSettings.dspTime >= (activeStrummingPattern[currentSuppressIndex][1] + stopTime))
                    {
                        stopTime += activeStrummingPattern[currentSuppressIndex][1];
                        if (activeStrummingPattern[currentSuppressIndex][2] != -1)
                        {
                            controller.StopString((int)activeStrummingPattern[currentSuppressIndex][2]);
                        }

                        currentSuppressIndex++;
                        if (currentSuppressIndex >= activeStrummingPattern.Count)
                        {
                            currentSuppressIndex = 0;
                        }
                    }
                    stopTime += activeStrummingPattern[currentSuppressIndex][1];
                }


                yield return 0;
            }

        }

        /// <summary>
        /// Waits in scaled game time, not DSP time, before stopping one string.
        /// </summary>
        IEnumerator DelayStopString(float delay,int stringID)
        {
            yield return new WaitForSeconds(delay);
            controller.StopString(stringID);
        }

        /// <summary>
        /// After each row, every following row whose delay is exactly 0 plays at once without
        /// checking the clock; nextTime is never re-anchored, so passes follow each other by summed
        /// delays alone.
        /// </summary>
        IEnumerator PlayFingering()
        {
            while (true)
            {
                if (AudioSettings.dspTime >= nextTime)
                {
                    if (activeStrummingPattern[currentStrummingIndex][2] != -1)
                    {
                        controller.PlayStringFingering((int)activeStrummingPattern[currentStrummingIndex][2]);
                    }
                    currentStrummingIndex++;
                    if (currentStrummingIndex >= activeStrummingPattern.Count)
                    {
                        currentStrummingIndex = 0;
                    }
                    while (activeStrummingPattern[currentStrummingIndex][0]==0)
                    {
                        if (activeStrummingPattern[currentStrummingIndex][2] != -1)
                        {
                            controller.PlayStringFingering((int)activeStrummingPattern[currentStrummingIndex][2]);
                        }
                        currentStrummingIndex++;
                        if (currentStrummingIndex >= activeStrummingPattern.Count)
                        {
                            currentStrummingIndex = 0;
                        }
                    }
                    nextTime += activeStrummingPattern[currentStrummingIndex][0];
                }
                yield return 0;
            }
               
        }
    }
}
