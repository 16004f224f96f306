// Stand-in for Managed DirectX's AudioVideoPlayback (Microsoft.DirectX.AudioVideoPlayback), which is
// Windows only. Playback is a device: this renders and sounds nothing, but keeps a real clock. The
// length comes from the file through TagLibSharp, and a MIDI file's through NAudio.Midi; a file it
// cannot read throws from the constructor.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NAudio.Midi;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio : IDisposable
    {
        private double m_duration;
        private double m_base;
        private Stopwatch m_clock;
        private bool m_playing, m_paused;
        private int m_volume;

        public Audio(string fileName, bool autoRun)
        {
            if (Path.GetExtension(fileName).ToLower() == ".mid")
            {
                _Init(_MidiSeconds(new MidiFile(fileName, false)));
            }
            else
            {
                using (TagLib.File tf = TagLib.File.Create(fileName))
                {
                    _Init(tf.Properties.Duration.TotalSeconds);
                }
            }
            if (autoRun) { Play(); }
        }

        internal Audio(double duration)
        {
            _Init(duration);
        }

        /// <summary>
        /// Keeps any number as given and sounds nothing, whereas Managed DirectX sets the playback
        /// volume with it, in hundredths of a decibel from -10000 up to 0.
        /// </summary>
        public int Volume
        {
            get { return m_volume; }
            set { m_volume = value; }
        }

        public double Duration
        {
            get { return m_duration; }
        }

        public double CurrentPosition
        {
            get
            {
                _Update();
                if (m_playing)
                    return Math.Min(m_base + m_clock.Elapsed.TotalSeconds, m_duration);
                return m_base;
            }
            set
            {
                m_base = Math.Max(0, Math.Min(value, m_duration));
                if (m_playing)
                    m_clock.Restart();
            }
        }

        public bool Playing
        {
            get { _Update(); return m_playing; }
        }

        public bool Paused
        {
            get { return m_paused; }
        }

        public void Play()
        {
            _Update();
            if (m_playing) { return; }
            // A player starts again from the beginning once the end has been reached.
            if (m_base >= m_duration)
                m_base = 0;
            m_playing = true;
            m_paused = false;
            m_clock.Restart();
        }

        public void Pause()
        {
            _Update();
            if (m_playing)
            {
                m_base += m_clock.Elapsed.TotalSeconds;
                m_clock.Reset();
                m_playing = false;
            }
            m_paused = true;
        }

        public void Stop()
        {
            m_clock.Reset();
            m_base = 0;
            m_playing = false;
            m_paused = false;
        }

        public void Dispose()
        {
            Stop();
        }

        private void _Init(double duration)
        {
            m_duration = duration;
            m_base = 0;
            m_clock = new Stopwatch();
            m_playing = false;
            m_paused = false;
            m_volume = 0;
        }

        // The ticks up to the last event, each span at the tempo then in force (120 BPM until the first tempo event).
        private static double _MidiSeconds(MidiFile mf)
        {
            long last = 0;
            List<TempoEvent> tempos = new List<TempoEvent>();
            for (int t = 0; t < mf.Tracks; t++)
            {
                foreach (MidiEvent me in mf.Events[t])
                {
                    last = Math.Max(last, me.AbsoluteTime);
                    if (me is TempoEvent) { tempos.Add((TempoEvent)me); }
                }
            }
            double usec = 0;
            long tick = 0;
            int tempo = 500000;
            foreach (TempoEvent te in tempos.OrderBy(x => x.AbsoluteTime))
            {
                usec += (double)(te.AbsoluteTime - tick) * tempo / mf.DeltaTicksPerQuarterNote;
                tick = te.AbsoluteTime;
                tempo = te.MicrosecondsPerQuarterNote;
            }
            usec += (double)(last - tick) * tempo / mf.DeltaTicksPerQuarterNote;
            return usec / 1000000;
        }

        private void _Update()
        {
            if (m_playing && m_base + m_clock.Elapsed.TotalSeconds >= m_duration)
            {
                m_clock.Reset();
                m_base = m_duration;
                m_playing = false;
            }
        }
    }
}
