/*
 * Schedules, starts, ends and re-arms timed game events that change the current player's price and
 * production factors. A fixed table of 35 events lives in the lazily created singleton. The player
 * object holds each event's state in two parallel lists indexed by event number. EventsActiveDate
 * holds a start date, or null when the event is free. EventsDayLeft holds 0 while idle or pending,
 * a positive countdown while running, and -1 once finished. FirstTimeEvent seeds one event,
 * InitEvent rebuilds the running and pending lists from that saved state, and UpdateEvents
 * advances everything on each call. EventLauncher applies an event's effect when it starts and
 * reverses it when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EventManager
{
    /// <summary>
    /// Today's date, built from the player's year, month and day. InitEvent and the top of
    /// UpdateEvents refresh it. It is compared with EventsActiveDate entries to decide what starts,
    /// what is resumed on load and when a cooldown has run out.
    /// </summary>
    public DateTime currentTime;
    /// <summary>
    /// Set by FirstTimeEvent. InitEvent copies the player's season into Season only while this is
    /// false, so the opposite season left in Season by FirstTimeEvent survives a later InitEvent.
    /// </summary>
    public bool firstTime = false;
    /// <summary>
    /// Last season the manager has scheduled for. UpdateEvents compares it with the player's
    /// current season and, when they differ, copies the new season in and draws start dates for
    /// eligible events. The initializer reads GameManager.Instance.CurrentPlayer at the moment
    /// Instance is first touched.
    /// </summary>
    public Datas.Seasons Season = GameManager.Instance.CurrentPlayer.CurrentSeason;

    /// <summary>
    /// Event table filled by the constructor. Each entry's position equals its eventNumber, so
    /// _events[k], EventsActiveDate[k], EventsDayLeft[k] and EventLauncher case k all refer to the
    /// same event.
    /// </summary>
    List<Event> _events = new List<Event>();
    /// <summary>
    /// Events whose effect is applied right now. UpdateEvents counts their EventsDayLeft down and
    /// ends each one when its count reaches zero.
    /// </summary>
    List<Event> currentEvent = new List<Event>();
    /// <summary>
    /// Events that hold a start date but have not started yet. UpdateEvents moves an entry to
    /// currentEvent once its date equals today and its count is 0.
    /// </summary>
    List<Event> nextEvent = new List<Event>();

    // List for the day the event happen
    public List<int> numberOfDay = new List<int>();

    /// <summary>
    /// Upper bound of the newspaper spin in RotateMessage. With steps of 20, the loop there covers
    /// the angles 0 through 720, which is 37 steps.
    /// </summary>
    private int rotateAngle = 720; 

    /// <summary>
    /// One row of the event table. seasonToTrigger holds either a SeasonsTrigger value or a season
    /// number that is compared with the player's season cast to int. A run lasts daysActive + 1
    /// calls in game-calendar mode and ten times that in real-time mode. randomScale gives a
    /// 1-in-randomScale chance of being scheduled at a season change. photoNumber is one-based.
    /// timeToWaitAfter is a TimeWaitAfter value read by setTimeBeforeNextTime.
    /// </summary>
    struct Event
    {
        public int eventNumber;
        /// <summary>
        /// EventLauncher acts only when this is true. Rows built with false are still scheduled,
        /// counted down and shown in the newspaper, but they change no factors.
        /// </summary>
        public bool realEvent;
        public int seasonToTrigger;
        public int daysActive;
        public int randomScale;
        public int photoNumber;
        public int timeToWaitAfter;

        public Event(int number, bool real, int season, int numberDays, int random, int photo, int waitAfter)
        {
            this.eventNumber = number;
            this.realEvent = real;
            this.seasonToTrigger = season;
            this.daysActive = numberDays;
            this.randomScale = random;
            this.photoNumber = photo;
            this.timeToWaitAfter = waitAfter;
        }
    }
    /// <summary>
    /// The two negative values mark the general triggers. DrySeasonOnly and WetSeasonOnly take 0
    /// and 1 from declaration order. The table writes season-bound rows as plain 0 or 1. In the
    /// eligibility filters, OnceAYear rows qualify only while Season is Dry, and OnceASeason rows
    /// qualify in either season.
    /// </summary>
    private enum SeasonsTrigger
    {
        OnceAYear = -2,
        OnceASeason = -1,
        DrySeasonOnly,
        WetSeasonOnly
    }

    private enum TimeEffect
    {
        OneWeek,
        TwoWeeks,
        ThreeWeeks
    }

    /// <summary>
    /// Numbered 0 to 5 in declaration order. The number stored in an event is switched on in
    /// setTimeBeforeNextTime to find the day its cooldown ends.
    /// </summary>
    private enum TimeWaitAfter
    {
        SixWeeks,
        OneMonth,
        OneSeason,
        SixMonths,
        OneYear,
        TwoYears
    }

    private static EventManager _instance;
    /// <summary>
    /// Created on first access. The private constructor fills the event table, so every caller
    /// shares one table and one pair of running and pending lists.
    /// </summary>
    public static EventManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EventManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Ajoute la liste des evenements
    /// </summary>
    private EventManager()
    {
        //season, réalité, season à activer, le nombre de jours à activer, randome scale, number Photo
        //Liste des events
        _events.Add(new Event(0, true, (int)SeasonsTrigger.OnceAYear, 0, 6, 1, (int)TimeWaitAfter.SixMonths)); //diplo
        // Rows must be added in eventNumber order starting at 0. Lookups such as _events[k] and
        // _events[currentEvent[i].eventNumber] use the event number directly as a list index.
        _events.Add(new Event(1, true, 0, 0, 4, 2, (int)TimeWaitAfter.OneYear)); //bury taxes
        _events.Add(new Event(2, true, 1, 0, 4, 3, (int)TimeWaitAfter.OneYear));//chips
        _events.Add(new Event(3, true, 0, 1, 2, 6, (int)TimeWaitAfter.OneYear));//Gold price
        _events.Add(new Event(4, true, (int)SeasonsTrigger.OnceAYear, 2, 4, 5, (int)TimeWaitAfter.OneYear));//disney channel
        _events.Add(new Event(5, true, 0, 2, 4, 6, (int)TimeWaitAfter.OneYear));//books
        _events.Add(new Event(6, true, (int)SeasonsTrigger.OnceAYear, 2, 10, 8, (int)TimeWaitAfter.OneYear));//strike
        _events.Add(new Event(7, true, 1, 2, 10, 9, (int)TimeWaitAfter.OneYear));//hype
        _events.Add(new Event(8, true, (int)SeasonsTrigger.OnceAYear, 0, 4, 10, (int)TimeWaitAfter.OneYear));//trex
        _events.Add(new Event(9, true, (int)SeasonsTrigger.OnceAYear, 1, 10, 2, (int)TimeWaitAfter.OneYear));//planes
        _events.Add(new Event(10, true, (int)SeasonsTrigger.OnceAYear, 0, 10, 3, (int)TimeWaitAfter.SixMonths));//dinoswitch
        _events.Add(new Event(11, true, (int)SeasonsTrigger.OnceAYear, 2, 10, 2, (int)TimeWaitAfter.TwoYears));//Dinosaur Epidemic
        _events.Add(new Event(12, true, (int)SeasonsTrigger.OnceAYear, 0, 4, 11, (int)TimeWaitAfter.SixMonths));//Petrol price
        _events.Add(new Event(13, true, 0, 0, 6, 3, (int)TimeWaitAfter.OneYear));//wind
        _events.Add(new Event(14, true, (int)SeasonsTrigger.OnceAYear, 0, 4, 12, (int)TimeWaitAfter.OneYear));//glyptos
        _events.Add(new Event(15, true, (int)SeasonsTrigger.OnceAYear, 1, 6, 13, (int)TimeWaitAfter.OneYear));//volcano
        _events.Add(new Event(16, true, (int)SeasonsTrigger.OnceAYear, 0, 6, 1, (int)TimeWaitAfter.SixMonths));//diplo epidemic
        _events.Add(new Event(17, true, 0, 1, 4, 6, (int)TimeWaitAfter.OneYear));//book boom
        _events.Add(new Event(18, true, (int)SeasonsTrigger.OnceAYear, 1, 4, 7, (int)TimeWaitAfter.SixMonths));//MOS
        _events.Add(new Event(19, true, 0, 0, 6, 5, (int)TimeWaitAfter.OneYear));//dry season
        _events.Add(new Event(20, true, (int)SeasonsTrigger.OnceAYear, 1, 4, 14, (int)TimeWaitAfter.SixMonths));//Animal Love
        _events.Add(new Event(21, true, 1, 0, 6, 1, (int)TimeWaitAfter.OneYear));//circo
        _events.Add(new Event(22, true, (int)SeasonsTrigger.OnceAYear, 0, 6, 7, (int)TimeWaitAfter.OneYear));//MOS
        _events.Add(new Event(23, true, (int)SeasonsTrigger.OnceAYear, 2, 4, 15, (int)TimeWaitAfter.OneYear));//virus
        _events.Add(new Event(24, true, (int)SeasonsTrigger.OnceAYear, 0, 6, 8, (int)TimeWaitAfter.SixMonths));//crash
        _events.Add(new Event(25, true, (int)SeasonsTrigger.OnceAYear, 1, 6, 16, (int)TimeWaitAfter.OneYear));//Eggs
        _events.Add(new Event(26, true, 1, 2, 6, 10, (int)TimeWaitAfter.OneYear));//plesio
        _events.Add(new Event(27, true, (int)SeasonsTrigger.OnceAYear, 2, 6, 7, (int)TimeWaitAfter.OneYear));//MOS
        _events.Add(new Event(28, true, (int)SeasonsTrigger.OnceAYear, 0, 10, 14, (int)TimeWaitAfter.OneYear));//glyptos epidemic
        _events.Add(new Event(29, true, (int)SeasonsTrigger.OnceAYear, 0, 6, 12, (int)TimeWaitAfter.OneYear));//Dino show
        


        //Evenement non réaliste
        _events.Add(new Event(30, false, (int)SeasonsTrigger.OnceAYear, 0, 6, 4, (int)TimeWaitAfter.OneYear));//Parasaur in too much
        _events.Add(new Event(31, false, (int)SeasonsTrigger.OnceAYear, 0, 6, 9, (int)TimeWaitAfter.OneYear));//bird attack
        _events.Add(new Event(32, false, (int)SeasonsTrigger.OnceAYear, 0, 6, 4, (int)TimeWaitAfter.OneYear));//dinos too thristy
        _events.Add(new Event(33, false, (int)SeasonsTrigger.OnceAYear, 0, 6, 4, (int)TimeWaitAfter.OneYear));//chips
        _events.Add(new Event(34, false, (int)SeasonsTrigger.OnceAYear, 0, 6, 1, (int)TimeWaitAfter.OneYear));//spa
    }


    /// <summary>
    /// obtain date for the first event, two days after the current date
    /// </summary>
    public void FirstTimeEvent()
    {
        // Refreshing Season first makes the filter below, and the season flip at the end, work
        // from the player's current season.
        Season = GameManager.Instance.CurrentPlayer.CurrentSeason;
        List<int> possiblEvents = new List<int>();

        for (int j = 0; j < _events.Count; j++)
        {
            // The condition groups as (OnceAYear and Dry) or OnceASeason, and rows matching it
            // qualify at once. Any other row, including a OnceAYear row outside the Dry season, is
            // kept only when its seasonToTrigger equals the current season cast to int.
            if (_events[j].seasonToTrigger == (int)SeasonsTrigger.OnceAYear && Season == Datas.Seasons.Dry || _events[j].seasonToTrigger == (int)SeasonsTrigger.OnceASeason)
            {
            }
            else if (_events[j].seasonToTrigger != (int)GameManager.Instance.CurrentPlayer.CurrentSeason)
            {
                continue;
            }
            // Only events with no date are candidates. A non-null date means the event is pending,
            // running or still waiting out its cooldown.
            if (GameManager.Instance.CurrentPlayer.EventsActiveDate[j] == null)
            {
                possiblEvents.Add(j);
            }
        }
        // Range with int arguments excludes the maximum, so this picks a list position from 0 to
        // Count - 1. When the list is empty, Range(0, 0) returns 0 and the lookup below is
        // skipped, so event 0 is scheduled, replacing any date it already had.
        int randomEvent = UnityEngine.Random.Range(0, possiblEvents.Count);
        if (possiblEvents.Count != 0)
            randomEvent = possiblEvents[randomEvent];
        // Months in game-calendar mode have three days, so that mode adds days through addDays.
        // Real-time mode uses the ordinary DateTime.AddDays.
        DateTime actualTime = new DateTime(GameManager.Instance.CurrentPlayer.currentYear, GameManager.Instance.CurrentPlayer.currentMonth, GameManager.Instance.CurrentPlayer.currentDay);

        if (GameManager.Instance.RealTimeGame != true)
        {
            // Example: game date month 4, day 2 plus 2 gives index 4 * 3 + 2 + 2 = 16, which maps
            // to month 16 / 3 = 5, day 16 % 3 = 1.
            GameManager.Instance.CurrentPlayer.EventsActiveDate[randomEvent] = addDays(actualTime, 2);
        }
        else
        {
            GameManager.Instance.CurrentPlayer.EventsActiveDate[randomEvent] = actualTime.AddDays(2);
        }

        // The event is only queued here. UpdateEvents starts it on the call where currentTime
        // equals that date and its day count is 0.
        nextEvent.Add(_events[randomEvent]);
        // Stops InitEvent from overwriting the flipped Season set just below.
        firstTime = true;

        // Season was copied from the player at the top, so this normally holds and Season becomes
        // the other season. The next UpdateEvents then sees a season mismatch and immediately runs
        // its season-change scheduling for the remaining events.
        if (Season == GameManager.Instance.CurrentPlayer.CurrentSeason)
        {
            if (Season == Datas.Seasons.Wet)
            {
                Season = Datas.Seasons.Dry;
            }
            else
            {
                Season = Datas.Seasons.Wet;
            }
        }
    }

    /// <summary>
    /// restore the saved events and sort them in running and next events
    /// </summary>
    public void InitEvent()
    {
        //Carupdate si la saison a deja ete actualisé dans playerManager
        GameManager.Instance.CurrentPlayer.UpdateSeason();
        // After FirstTimeEvent, firstTime is true and the flipped Season is kept, so the first
        // UpdateEvents still performs the season-change scheduling.
        if (!firstTime)
            Season = GameManager.Instance.CurrentPlayer.CurrentSeason;
        //Si pas vide Alors : offset de temps
        if (GameManager.Instance.CurrentPlayer.EventsActiveDate.Count != 0)
        {
            // Reached only when the player has saved per-event dates. With an empty list, neither
            // running nor pending list is rebuilt.
            currentTime = new DateTime(GameManager.Instance.CurrentPlayer.currentYear, GameManager.Instance.CurrentPlayer.currentMonth, GameManager.Instance.CurrentPlayer.currentDay);
            
            // When ResetTime is set, saved counts and future dates are rescaled. They move toward
            // real-time units when RealTime is true and back to the three-day game calendar
            // otherwise.
            if(GameManager.Instance.CurrentPlayer.ResetTime)
            {
                for (int i = 0; i < GameManager.Instance.CurrentPlayer.EventsDayLeft.Count; ++i)
                {
                    // Finished events (-1) are skipped so the rescaling cannot turn their marker
                    // into a live count.
                    if (GameManager.Instance.CurrentPlayer.EventsDayLeft[i] != -1)
                    {
                        if (GameManager.Instance.CurrentPlayer.RealTime == true)//real
                        {
                            // Uses ten units per game day, the same factor UpdateEvents applies
                            // when it starts an event in real-time mode. For example, 2 left
                            // becomes 20, and a count of 0 stays 0.
                            GameManager.Instance.CurrentPlayer.EventsDayLeft[i] = (GameManager.Instance.CurrentPlayer.EventsDayLeft[i]) * 10;
                            // Only events that still have both a date and a nonzero count get
                            // their date moved. Past dates are kept as they are.
                            if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i] != null && GameManager.Instance.CurrentPlayer.EventsDayLeft[i] != 0)
                            {
                                if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i] > currentTime)
                                {
                                    // Keeps the month, takes the current year, and maps game day
                                    // 1, 2 or 3 to real day 7, 14 or 21.
                                    GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = new DateTime(GameManager.Instance.CurrentPlayer.currentYear, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Month, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Day * 7);
                                }
                            }
                        }
                        else//pas real
                        {
                            // Real-time counts are bucketed back into game days: 1 to 10 becomes
                            // 1, 11 to 20 becomes 2, and anything above 20 becomes 3. For example,
                            // 14 left becomes 2, and 0 is left alone.
                            if (GameManager.Instance.CurrentPlayer.EventsDayLeft[i] != 0 && GameManager.Instance.CurrentPlayer.EventsDayLeft[i] <= 10)
                            {
                                GameManager.Instance.CurrentPlayer.EventsDayLeft[i] = 1;
                            }
                            else if (GameManager.Instance.CurrentPlayer.EventsDayLeft[i] != 0 && GameManager.Instance.CurrentPlayer.EventsDayLeft[i] <= 20)
                            {
                                GameManager.Instance.CurrentPlayer.EventsDayLeft[i] = 2;
                            }
                            else if (GameManager.Instance.CurrentPlayer.EventsDayLeft[i] != 0)
                            {
                                GameManager.Instance.CurrentPlayer.EventsDayLeft[i] = 3;
                            }

                            if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i] != null && GameManager.Instance.CurrentPlayer.EventsDayLeft[i] != 0)
                            {
                                if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i] > currentTime)
                                {
                                    int counter = 0;
                                    // counter is the game-calendar day for the saved real day,
                                    // using the same ten-day buckets. Day 15 gives 2, and day 25
                                    // gives 3.
                                    if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Day <= 10)
                                    {
                                        counter = 1;
                                    }
                                    else if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Day <= 20)
                                    {
                                        counter = 2;
                                    }
                                    else
                                    {
                                        counter = 3;
                                    }

                                    // If the converted day would fall on or before today within
                                    // the same month, the date is pushed forward instead so the
                                    // event still lies ahead. Every path inside this block assigns
                                    // a new date.
                                    if (counter <= GameManager.Instance.CurrentPlayer.currentDay)
                                    {
                                        if (GameManager.Instance.CurrentPlayer.currentMonth == GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Month)
                                        {
                                            // Example: a saved date of the 25th (counter 3) with
                                            // today on day 3 of that month becomes day 1 of the
                                            // next month. AddMonths carries December into the next
                                            // year.
                                            if (GameManager.Instance.CurrentPlayer.currentDay == 3)
                                            {
                                                GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = new DateTime(GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Year, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Month, 1).AddMonths(1);
                                            }
                                            else if (GameManager.Instance.CurrentPlayer.currentDay == 2)
                                            {
                                                // Example: a saved date of the 15th (counter 2) with
                                                // today on day 2 of that month becomes day 3, the
                                                // last game day of that month.
                                                GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = new DateTime(GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Year, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Month, 3);
                                            }
                                            else if (counter != 3)
                                            {
                                                // Reached only when today is day 1 and counter is 1.
                                                // The post-increment passes the old value, so the
                                                // date becomes day 1 of the next month.
                                                GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = new DateTime(GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Year, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Month, counter++).AddMonths(1);
                                            }
                                            // Skips the plain day replacement below, which would
                                            // otherwise overwrite the pushed date.
                                            continue;
                                        }
                                    }
                                    // Otherwise only the day is replaced. For example, a date on
                                    // the 15th of a later month than today's becomes day 2 of that
                                    // month.
                                    GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = new DateTime(GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Year, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value.Month, counter);
                                }

                            }
                        }
                    }
                }
            }
            // On load, events at or past their start date that still have days left get their
            // effect reapplied through EventLauncher. Events dated in the future are queued again.
            for (int k = 0; k < GameManager.Instance.CurrentPlayer.EventsActiveDate.Count; ++k)
            {
                if (GameManager.Instance.CurrentPlayer.EventsActiveDate[k] != null)
                {
                    // Both branches also require the player's EventUpdate flag, so nothing is
                    // requeued while it is false. An event already past its date with a count of 0
                    // or -1 goes into neither list, and only the cooldown sweep in UpdateEvents
                    // clears its date.
                    if (GameManager.Instance.CurrentPlayer.EventsActiveDate[k] <= currentTime
                        && GameManager.Instance.CurrentPlayer.EventUpdate == true
                        && GameManager.Instance.CurrentPlayer.EventsDayLeft[k] != 0 
                        && GameManager.Instance.CurrentPlayer.EventsDayLeft[k] != -1)
                    {
                        // EventLauncher is called with start set to true, and the saved count is
                        // left as it is, so the countdown resumes from where it stood.
                        currentEvent.Add(_events[k]);
                        EventLauncher(k, true);
                    }
                    else if (GameManager.Instance.CurrentPlayer.EventsActiveDate[k] > currentTime 
                        && GameManager.Instance.CurrentPlayer.EventUpdate == true)
                    {
                        // A pending event keeps its saved date and will start only on that exact
                        // day.
                        nextEvent.Add(_events[k]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Update events if needed every update
    /// </summary>
    public void UpdateEvents()
    {
        // Rebuilt on every call so that all comparisons below use the player's date as it stands
        // now.
        currentTime = new DateTime(GameManager.Instance.CurrentPlayer.currentYear, GameManager.Instance.CurrentPlayer.currentMonth, GameManager.Instance.CurrentPlayer.currentDay);

        //For each events that are already started
        if (currentEvent.Count != 0)
        {
            // Each call takes one unit off every running event's count, so the rate at which
            // UpdateEvents is called sets how long a unit lasts. Example: an event with daysActive
            // 1 in game-calendar mode starts at 2 and ends on the second call after its start.
            for (int i = 0; i < currentEvent.Count; i++)
            {
                //lessen the end date
                GameManager.Instance.CurrentPlayer.EventsDayLeft[currentEvent[i].eventNumber]--;

                //If the event is at the time he is supposed to be done remove him from the running event lists
                if (GameManager.Instance.CurrentPlayer.EventsDayLeft[currentEvent[i].eventNumber] == 0)
                {
                    // Ending reverses the effect applied at start. Setting -1 marks the event as
                    // finished, so the load logic does not relaunch it. Its start date stays until
                    // the wait-after period below clears it and sets the count back to 0.
                    EventLauncher(currentEvent[i].eventNumber, false);
                    GameManager.Instance.CurrentPlayer.EventsDayLeft[currentEvent[i].eventNumber] = -1;
                    currentEvent.RemoveAt(i);
                    // Stepping back one keeps the element that slid into position i from being
                    // skipped.
                    i--;
                }
            }
        }
        //If I have event to start 
        if (nextEvent.Count != 0)
        {
            // An event starts only on an exact date match and only while its count is 0. An entry
            // that fails either test stays in the queue.
            for (int i = 0; i < nextEvent.Count; ++i)
            {
                //If the next event should be running at the same time of today
                if (GameManager.Instance.CurrentPlayer.EventsActiveDate[nextEvent[i].eventNumber] == currentTime
                    && GameManager.Instance.CurrentPlayer.EventsActiveDate[nextEvent[i].eventNumber] != null)
                {
                    if (GameManager.Instance.CurrentPlayer.EventsDayLeft[nextEvent[i].eventNumber] == 0)
                    {
                        currentEvent.Add(nextEvent[i]);
                        // One extra unit is added because this event's first decrement happens on
                        // the next call, since the countdown loop above has already run. Real-time
                        // mode counts ten units per day. Example: daysActive 2 gives 3, or 30 in
                        // real-time mode.
                        if (GameManager.Instance.RealTimeGame == false)
                            GameManager.Instance.CurrentPlayer.EventsDayLeft[nextEvent[i].eventNumber] = nextEvent[i].daysActive + 1;
                        else
                            GameManager.Instance.CurrentPlayer.EventsDayLeft[nextEvent[i].eventNumber] = (nextEvent[i].daysActive + 1) * 10;
                        EventLauncher(nextEvent[i].eventNumber, true);
                        // When the game is not paused and no message is up, the newspaper is shown
                        // now and both flags are set. A second event starting in the same call
                        // then takes the deferred path below instead.
                        if (GameManager.Instance.CurrentPlayer != null && !GameManager.Instance.IsPaused && !MenuManager.Instance.MessageDisplayed)
                        {
                            GameManager.Instance.IsPaused = true;
                            MenuManager.Instance.MessageDisplayed = true;
                            GameManager.Instance.CurrentPlayer.RotateNewspaper(nextEvent[i].eventNumber);
                        }
                        else
                        {
                            GameManager.Instance.CurrentPlayer.WaitToDisplayEvent(nextEvent[i].eventNumber);
                        }
                        nextEvent.RemoveAt(i);
                        // Same removal pattern as in the countdown loop, so the next queued entry
                        // is not skipped.
                        i--;
                    }
                }
            }
        }
        //I reset the events whose waiting time is over
        for (int i = 0; i < _events.Count; ++i)
        {
            // Runs over the whole table, so the player's lists need at least one slot per event.
            // Once today is strictly past the cooldown end worked out from the start date, the
            // event is freed: its date becomes null and its count 0, which makes it eligible for
            // the next draw.
            if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i] != null)
            {
                // Example: a SixMonths row that started in month 3 stays blocked until today
                // passes the same day in month 9, in either mode.
                if (currentTime > setTimeBeforeNextTime(i, GameManager.Instance.CurrentPlayer.EventsActiveDate[i].Value))
                {
                    GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = null;
                    GameManager.Instance.CurrentPlayer.EventsDayLeft[i] = 0;
                }
            }
        }

        //On recalcule les dates des evenements quand la saison change
        if (Season != GameManager.Instance.CurrentPlayer.CurrentSeason)
        {
            // Copying the new season first makes this block run once per season change, not on
            // every call.
            Season = GameManager.Instance.CurrentPlayer.CurrentSeason;
            for (int i = 0; i < _events.Count; i++)
            {
                DateTime actualTime = new DateTime(GameManager.Instance.CurrentPlayer.currentYear, GameManager.Instance.CurrentPlayer.currentMonth, GameManager.Instance.CurrentPlayer.currentDay);
                
                // Same eligibility filter as FirstTimeEvent, applied with the newly copied season.
                if (_events[i].seasonToTrigger == (int)SeasonsTrigger.OnceAYear && Season == Datas.Seasons.Dry || _events[i].seasonToTrigger == (int)SeasonsTrigger.OnceASeason)
                {
                }
                else if (_events[i].seasonToTrigger != (int)GameManager.Instance.CurrentPlayer.CurrentSeason)
                {
                    continue;
                }

                // Events that already hold a date, whether pending, running or cooling down, are
                // not drawn again.
                if (GameManager.Instance.CurrentPlayer.EventsActiveDate[i] == null)
                {
                    // The chance of scheduling is 1 in randomScale. A scale of 4 gives 25 percent,
                    // and a scale of 10 gives 10 percent.
                    if (UnityEngine.Random.Range(0, _events[i].randomScale) == 0)
                    {
                        //On calcule une TimeSpam alèatoire pour l'event qu'on ajoute dans le jeu ici
                        DateTime eventDate;
                        // Season-bound rows get a date within about half a year: 1 to 18 game days
                        // (half of the 36-day game year) or 0 to 182 real days. The loop redraws
                        // while any other event already holds that date, so no two events share a
                        // start day.
                        if (_events[i].seasonToTrigger != (int)SeasonsTrigger.OnceAYear)
                        {
                            do
                            {
                                if (GameManager.Instance.RealTimeGame == false)
                                    eventDate = addDays(actualTime, UnityEngine.Random.Range(1, 19));
                                else
                                    eventDate = actualTime.AddDays(UnityEngine.Random.Range(0, 183));
                            } while (GameManager.Instance.CurrentPlayer.EventsActiveDate.FindAll(c => c == eventDate && c != null).Count > 0);
                        }
                        else
                        {
                            // OnceAYear rows may land anywhere in the coming year: 1 to 36 game
                            // days or 0 to 365 real days. The date is again redrawn until no other
                            // event uses it.
                            do
                            {
                                if (GameManager.Instance.RealTimeGame == false)
                                    eventDate = addDays(actualTime, UnityEngine.Random.Range(1, 37));
                                else
                                    eventDate = actualTime.AddDays(UnityEngine.Random.Range(0, 366));
                            } while (GameManager.Instance.CurrentPlayer.EventsActiveDate.FindAll(c => c == eventDate && c != null).Count > 0);
                        }


                        //Je le ralliasse dans la liste appropriée
                        GameManager.Instance.CurrentPlayer.EventsActiveDate[i] = eventDate;
                        // The date is stored on the player before queuing, so InitEvent can
                        // requeue the event later from the player's list.
                        nextEvent.Add(_events[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the rotation of the news paper
    /// </summary>
    /// <returns>The message.</returns>
    public IEnumerator RotateMessage(int eventNumber)
    {
        // Each step yields a zero-second wait and then creates a fresh GameObject with a
        // RotationGUI component. The component carries the current angle, the 720 total, the
        // picture index and the event number. Angles run 0, 20, and so on up to 720, which creates
        // 37 objects in all.
        for (int i = 0; i <= rotateAngle; i += 20)
        {
            yield return new WaitForSeconds(0.0f);
            GameObject rotateNewspaper = new GameObject();
            RotationGUI rotationnewspaper = rotateNewspaper.AddComponent<RotationGUI>();
            rotationnewspaper.angle = i;
            rotationnewspaper.angleTotal = rotateAngle;            
            // photoNumber in the table is one-based, so one is taken off for the picture index;
            // photo 1 becomes 0.
            rotationnewspaper.newpaperPictureNumber = _events[eventNumber].photoNumber -1;
            rotationnewspaper.numberEvent = eventNumber;
        }
    }
    /// <summary>
    /// Wait the Message to be displayed.
    /// </summary>
    /// <returns>The display message.</returns>
    public IEnumerator WaitToDisplayMessage(int eventNumber)
    {
        // Polls once per frame until the game is unpaused and no message is displayed.
        while (GameManager.Instance.IsPaused || MenuManager.Instance.MessageDisplayed )
            yield return new WaitForEndOfFrame();

        // Both flags are set before the newspaper is shown, the same as the immediate path in
        // UpdateEvents, so any other waiting display keeps waiting until they are cleared.
        GameManager.Instance.IsPaused = true;
        MenuManager.Instance.MessageDisplayed = true;
        GameManager.Instance.CurrentPlayer.RotateNewspaper(eventNumber);
    }

    /// <summary>
    /// calculate the date after adding days in the game calendar
    /// </summary>
    /// <returns>The days.</returns>
    /// <param name="date">Date.</param>
    /// <param name="daysToAdd">Days to add.</param>
    DateTime addDays(DateTime date, int daysToAdd)
    {
        // The game calendar gives each month three days, so a date maps to the index Month * 3 +
        // Day. The index runs from 4 for month 1, day 1 up to 39 for month 12, day 3. The method
        // adds daysToAdd to that index and maps the sum back, taking month as index / 3 and day as
        // index % 3. A remainder of 0 instead means day 3 of the month before.
        DateTime returnDate = new DateTime();

        // Above 39 the result falls in the next year, and 36 is taken off to get the index within
        // that year. One wrap is handled, which covers the largest offset used here: 36 days from
        // index 39 gives 75, which is 39 in the next year.
        if(daysToAdd + date.Month * 3 + date.Day > 39)
        {
            if ((daysToAdd + date.Day + date.Month * 3 - 36) / 3 == 0)
            {
                returnDate = new DateTime(date.Year, 12, (daysToAdd + date.Day + date.Month * 3 - 36) % 3 );
            }
            else
                if ((daysToAdd + date.Day + date.Month * 3)%3 == 0)
            {
                // Example: month 12, day 2 plus 4 gives index 42, which is 6 in the next year, so
                // month 1, day 3.
                if((daysToAdd + date.Day + date.Month * 3 - 36)/3 == 1)
                returnDate = new DateTime(date.Year + 1, 1, 3);
                else
                    returnDate = new DateTime(date.Year + 1, ((daysToAdd + date.Day + date.Month * 3 - 36) / 3) - 1, 3);
            }
            else 
                if((daysToAdd + date.Day + date.Month*3 - 36)/3 == 1)
                    returnDate = new DateTime(date.Year + 1, 1, ((daysToAdd + date.Day + date.Month * 3 - 36) % 3));
                else 
                    returnDate = new DateTime(date.Year + 1, (((daysToAdd + date.Day + date.Month * 3 - 36)) / 3), ((daysToAdd + date.Day + date.Month * 3 - 36) % 3));
        }
        else 
            if((daysToAdd + date.Day + date.Month * 3) % 3 == 0)
        {
            // Example: month 3, day 1 plus 2 gives index 12, whose remainder is 0, so month 12 / 3
            // - 1 = 3, day 3. Index 39 yields month 12, day 3 either way.
            if((daysToAdd + date.Day + date.Month * 3 - 39)/3 == 0)
                returnDate = new DateTime(date.Year, 12, 3);
            else
                returnDate = new DateTime(date.Year,((daysToAdd + date.Day + date.Month * 3) / 3) - 1, 3);
        }
        else
        {
            // Example: month 2, day 1 plus 3 gives index 10, so month 3, day 1.
            returnDate = new DateTime(date.Year, (((daysToAdd + date.Day + date.Month * 3) ) / 3), ((daysToAdd + date.Day + date.Month * 3) % 3));
        }

        return returnDate;
    }

    /// <summary>
    /// calcule la date à partir de laquelle l'evenement peut revenir
    /// </summary>
    /// <returns>The date.</returns>
    /// <param name="number">Number.</param>
    /// <param name="date">Date.</param>
    DateTime setTimeBeforeNextTime(int number, DateTime date)
    {
        // Returns the day after which the event may be drawn again, counted from its start date.
        // The cooldown sweep in UpdateEvents compares the result with today.
        DateTime returnDate = date;
        // The first two waits depend on RealTimeGame, using game-calendar days through addDays or
        // plain days. The others add calendar months or years in both modes. A stored value that
        // matches no case returns the start date itself, so the event is freed once today is past
        // its start day.
        switch (_events[number].timeToWaitAfter)
        {
            case (int)TimeWaitAfter.OneMonth:
                // Example: a OneMonth row that starts on month 4, day 1 in game-calendar mode has
                // index 13, and 13 + 5 = 18 maps to month 5, day 3.
                if (GameManager.Instance.RealTimeGame != true)
                    return addDays(returnDate, 5);
                else
                    return returnDate.AddDays(42);
            case (int)TimeWaitAfter.OneSeason:
                if (GameManager.Instance.RealTimeGame != true)
                    return addDays(returnDate, 3);
                else
                    return returnDate.AddDays(30);
            case (int)TimeWaitAfter.SixMonths:
                if (GameManager.Instance.RealTimeGame != true)
                    return returnDate.AddMonths(6);
                else
                    return returnDate.AddMonths(6);
            case (int)TimeWaitAfter.OneYear:
                if (GameManager.Instance.RealTimeGame != true)
                    return returnDate.AddMonths(6);
                else
                    return returnDate.AddMonths(6);
            case (int)TimeWaitAfter.TwoYears:
                if (GameManager.Instance.RealTimeGame != true)
                    return returnDate.AddYears(1);
                else
                    return returnDate.AddYears(1);
            case 6:
                if (GameManager.Instance.RealTimeGame != true)
                    return returnDate.AddYears(2);
                else
                    return returnDate.AddYears(2);
        }
        return returnDate;
    }

	/// <summary>
	/// the processs executed for all the events and the direction of the events
	/// </summary>
	/// <param name="eventNumber">Event number.</param>
	/// <param name="start">If set to <c>true</c> starts the event, otherwise ends it</param>
	void EventLauncher(int eventNumber, bool start)
	{
        // Only rows marked realEvent change anything; the others pass through with no effect. In
        // each case, the start branch scales the player's factors and the end branch applies the
        // inverse. Starts and ends must therefore pair one to one, or the factors drift: two
        // starts and one end of a halving case leave the factor at half.
        if(_events[eventNumber].realEvent)
		{
			// Case numbers are event numbers. An event number above 29 has no case here and
			// changes nothing, even when marked real.
			switch (eventNumber)
			{
				case 0:
					//Boosting the diplos production
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] *= 100;
					}
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] /= 100;

                        // Every hundredfold production boost (cases 0, 6, 7, 8, 9, 12 and 14) ends
                        // by setting HoursBeforeUpgrade to 0 on each animal of the boosted type.
                        for(int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
						{
                            if(AnimalManager.Instance.animals[i].type == Animal.Type.Diplo)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
					}
					break;
				case 1:
					//taxes
					if (start)
					{
                        // Cases 1 and 2 apply the same halving to every production factor, so
                        // running both at once quarters them until each ends.
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] /= 2;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] *= 2;
                        }
                    }
					break;
				case 2:
					if (start)
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] /= 2;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] *= 2;
                        }
                    }
					break;
				case 3:
					//doubling the prix of the dinosaurs
					if (start)
					{
                        // Case 19 applies the same doubling to production and animal sell price
                        // factors. With both running, those factors are four times their base
                        // until each ends.
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.ProductionPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.ProductionPricesFactor[i] *= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] *= 2;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.ProductionPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.ProductionPricesFactor[i] /= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] /= 2;
                        }
                    }
					break;
				case 4:
					//Doubling every prices
					if (start)
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.BonusItemPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[i] *= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.ItemPricesFactors.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.ItemPricesFactors[i] *= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] *= 2;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.BonusItemPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[i] /= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.ItemPricesFactors.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.ItemPricesFactors[i] /= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] /= 2;
                        }
                    }
					break;
				case 5:
					//Doubling the selling price of the hot rock
					if (start)
					{
                        // Item index 2 is also halved by case 27, so overlapping runs combine by
                        // multiplication.
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[2] *= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[2] /= 2;
                    }
					break;
				case 6:
					//boosting the reproduction of the velos
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[3]  *= 100;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[3] /= 100;

                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            if (AnimalManager.Instance.animals[i].type == Animal.Type.Velo)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
                    }
					break;
				case 7:
					//boost the reproduction of the pteranos
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[1] *= 100;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[1] /= 100;

                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            if (AnimalManager.Instance.animals[i].type == Animal.Type.Pterano)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
                    }
					break;
				case 8:
					//boost the reproduction of triceratops
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[6] *= 100;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[6] /= 100;
                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            if (AnimalManager.Instance.animals[i].type == Animal.Type.Triceratops)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
                    }
					break;
				case 9:
					//boost the reproduction of plesios
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[5] *= 100;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[5] /= 100;
                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            if (AnimalManager.Instance.animals[i].type == Animal.Type.Plesio)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
                    }
					break;
				case 10:
					//Dinosaurs switching every hour
					if (start)
					{
                        // These are fixed values rather than scaling. Start sets every production
                        // factor to 50 and end sets every one to 100, so any other scaling applied
                        // to these factors before or during this event is replaced.
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] = 50;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] = 100;
                        }
                    }
					break;
				case 11:
					//doubling the selling price of the belts and the remodeling
					if (start)
					{
                        // Item indices 1 and 4 are the same slots that case 20 halves.
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[1] *= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[4] *= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[1] /= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[4] /= 2;
                    }
					break;
				case 12:
					//Boost the reproduction of parasaurus and compsos
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[0] *= 100;
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[2] *= 100;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[0] /= 100;
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[2] /= 100;

                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            if (AnimalManager.Instance.animals[i].type == Animal.Type.Parasauro || AnimalManager.Instance.animals[i].type == Animal.Type.Compso)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
                    }
					break;
				case 13:
					//dinosaurs get dirties faster
					if (start)
					{
                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            // Each animal's clean value is halved, then AddDirt is called until
                            // the player's dirt percentage rises above 0.7. The loop relies on
                            // AddDirt raising that percentage. This case has no end branch, so
                            // nothing is restored when the event ends.
                            AnimalManager.Instance.animals[i].clean /= 2;
                        }
                        while (GameManager.Instance.CurrentPlayer._dirtPercentage <= 0.7f)
                        {
                            GameManager.Instance.CurrentPlayer.AddDirt();
                        }
                    }
					break;
				case 14:
					//T-Rex production boosted
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[9] *= 100;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[9] /= 100;
                        for (int i = 0; i < AnimalManager.Instance.animals.Count; ++i)
                        {
                            if (AnimalManager.Instance.animals[i].type == Animal.Type.Trex)
                            {
                                AnimalManager.Instance.animals[i].HoursBeforeUpgrade = 0;
                            }
                        }
                    }
					break;
				case 15:
					//reproduction of therrycianisus halved for a month
					if (start)
					{
                        // Production index 2 is also scaled by cases 12 and 21, so overlapping
                        // runs combine by multiplication.
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[2] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[2] *= 2;
                    }
					break;
				case 16:
					//reproduction of diplos halved for a month
					if (start)
					{
                        // Index 7 is the slot that case 0 boosts a hundredfold. While both run,
                        // the factor stands at 50 times its base until one of them ends.
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] *= 2;
                    }
					break;
				case 17:
					//Animals production a 25% penalty
					if (start)
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            // The end step multiplies by 133/100, which reverses the 75/100 start
                            // step only approximately, since 0.75 x 1.33 = 0.9975.
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] = GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] * 75 / 100;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalFactorProduction.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] = GameManager.Instance.CurrentPlayer.AnimalFactorProduction[i] * 133 / 100;
                        }
                    }
					break;
				case 18:
					//remodelling and taxes price are reduced to half
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[0] /= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[3] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[3] *= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[0] *= 2;
                    }
					break;
				case 19:
					//dinosaurs price double in dry season
					if (start)
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.ProductionPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.ProductionPricesFactor[i] *= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] *= 2;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.ProductionPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.ProductionPricesFactor[i] /= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] /= 2;
                        }
                    }
					break;
				case 20:
					//belts and remodeling halved during a month
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[1] /= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[4] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[1] *= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[4] *= 2;
                    }
					break;
				case 21:
					//production of Parasaurus and Theri halved during several weeks
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[0] /= 2;
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[2] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[2] *= 2;
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[0] *= 2;
                    }
					break;
				case 22:
					//the price of the animals halved and their selling prices doubled
					if (start)
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] /= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] *= 2;
                        }
                    }
					else
					{
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] *= 2;
                        }
                        for (int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; ++i)
                        {
                            GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] /= 2;
                        }
                    }
					break;
				case 23:
					//The T-rex selling price doubled
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.ProductionPricesFactor[4] *= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.ProductionPricesFactor[4] /= 2;
                    }
					break;
				case 24:
					//reproduction of the velos halved
					if (start)
					{
                        // Index 3 is the slot that case 6 boosts a hundredfold, so the two effects
                        // combine while both run.
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[3] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[3] *= 2;
                    }
					break;
				case 25:
					//reproduction of the triceratops is halved for a month
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[8] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[8] *= 2;
                    }
					break;
				case 26:
					//reproduction of triceratops halved for 2 months
					if (start)
					{
                        // Index 6 is also boosted by case 8, so the two effects combine while both
                        // run.
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[6] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[6] *= 2;
                    }
					break;
				case 27:
					//hot stone and glyptodon prices halved during a month
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[2] /= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[5] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[5] *= 2;
                        GameManager.Instance.CurrentPlayer.ItemPricesFactors[2] *= 2;
                    }
					break;
				case 28:
					//The glyptodon selling prices doubled
					if (start)
					{
                        GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[5] *= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[5] /= 2;
                    }
					break;
				case 29:
					//T-Rex reproduction halved during 2 month
					if (start)
					{
                        // Index 9 is the slot that case 14 boosts a hundredfold. With both
                        // running, the factor is 50 times its base until one of them ends.
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[9] /= 2;
                    }
					else
					{
                        GameManager.Instance.CurrentPlayer.AnimalFactorProduction[9] *= 2;
                    }
					break;
			}
		}
    }
}
