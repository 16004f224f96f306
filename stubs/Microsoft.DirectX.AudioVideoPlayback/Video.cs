// Stand-in for Managed DirectX's AudioVideoPlayback (Microsoft.DirectX.AudioVideoPlayback), which is
// Windows only. Playback is a device: this renders and sounds nothing, but keeps a real clock. The
// length and the picture size come from the file through TagLibSharp; a file it cannot read throws
// from the constructor.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Video : IDisposable
    {
        private Audio m_audio;
        private Size m_default_size;
        private Control m_owner;

        public Video(string fileName, bool autoRun)
        {
            using (TagLib.File tf = TagLib.File.Create(fileName))
            {
                m_audio = new Audio(tf.Properties.Duration.TotalSeconds);
                m_default_size = new Size(tf.Properties.VideoWidth, tf.Properties.VideoHeight);
            }
            m_owner = null;
            if (autoRun) { Play(); }
        }

        // The video's sound shares the video's clock.
        public Audio Audio
        {
            get { return m_audio; }
        }

        public double Duration
        {
            get { return m_audio.Duration; }
        }

        public double CurrentPosition
        {
            get { return m_audio.CurrentPosition; }
            set { m_audio.CurrentPosition = value; }
        }

        public Size DefaultSize
        {
            get { return m_default_size; }
        }

        public Control Owner
        {
            get { return m_owner; }
            set { m_owner = value; }
        }

        public bool Playing
        {
            get { return m_audio.Playing; }
        }

        public bool Paused
        {
            get { return m_audio.Paused; }
        }

        public void Play()
        {
            m_audio.Play();
        }

        public void Pause()
        {
            m_audio.Pause();
        }

        public void Stop()
        {
            m_audio.Stop();
        }

        public void Dispose()
        {
            m_audio.Dispose();
        }
    }
}
