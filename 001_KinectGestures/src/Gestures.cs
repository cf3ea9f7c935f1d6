/*
 * Shows a live skeleton from a sensor that is loaded by reflection at startup. Play starts the
 * sensor and a background loop that polls NextBody and hands each body it gets to the UI thread
 * through ReportProgress. There the latest body is stored and, at most once per 100 ms,
 * normalized, with the text, background colour and a repaint updated. Painting draws the text, the
 * scaled skeleton and the red edge markers. Stop and closing the window cancel the loop, and the
 * completion handler stops the sensor and restores the buttons.
 */
using KinectInterface;
using KinectInterface.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace KinectGestures
{
    public partial class Gestures : Form
    {
        /// <summary>
        /// Stays null when no matching type is found, and every later use assumes it is set.
        /// </summary>
        ISensor _sensor = null;
        /// <summary>
        /// The most recent body from the reader loop, replaced on every reported frame even when no
        /// repaint follows.
        /// </summary>
        private BodyVector _body = null;
        /// <summary>
        /// Time of the last normalization and repaint, and the base of the 100 ms limit in
        /// bgBodyReader_ProgressChanged.
        /// </summary>
        private DateTime _lastFrame;
        /// <summary>
        /// The normalized body as text, painted at the top left of pBody.
        /// </summary>
        private string _normBody;

        public Gestures()
        {
            InitializeComponent();
            // The first type in CyraVo.dll, next to the executable, that implements ISensor is
            // created through its parameterless constructor. If no type matches, _sensor stays
            // null.
            Assembly assemblyDll = Assembly.LoadFile(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CyraVo.dll"));
            foreach (Type t in assemblyDll.GetTypes())
            {
                // GetInterface matches by simple name, so an interface called ISensor in any
                // namespace qualifies.
                if (t.GetInterface("ISensor") != null) //Find the class that implements ISensor
                {
                    _sensor = t.GetConstructor(Type.EmptyTypes).Invoke(null) as ISensor;
                    break;
                }
            }

        }

        /// <summary>
        /// Draws joint j2 as a dot when it is tracked, meaning its X is not NaN. The line from j1
        /// is drawn only if bone is true and j1 is tracked. Returns whether j2 was tracked so
        /// callers can chain bones: if ElbowRight is NaN, the elbow-to-wrist call gets false and
        /// draws only the wrist dot.
        /// </summary>
        private bool DrawBone(Graphics gr, Pen pbone, Joint j1, Joint j2, bool bone)
        {
            if (!float.IsNaN(_body[j2].Point.X))
            {
                if (bone && !float.IsNaN(_body[j1].Point.X))
                    gr.DrawLine(pbone, _body[j1].Point, _body[j2].Point);
                gr.FillEllipse(Brushes.Red, new RectangleF(_body[j2].Point.X - 5, _body[j2].Point.Y - 5, 10, 10));
                return true;
            }
            return false;
        }


        private void DrawBody(Graphics gr)
        {
            // The frame is fitted to the panel height and centred horizontally. For a 400 by 400
            // frame in a 1000 by 600 panel, ratiopanelbody is 600, the shift is 200 and both
            // scales are 1.5.
            var ratiodispositivo = _body.Size.Height / _body.Size.Width;
            var ratiopanelbody = pBody.Height / ratiodispositivo;
            gr.TranslateTransform((pBody.Width - ratiopanelbody) / 2, 0);
            gr.ScaleTransform(ratiopanelbody / _body.Size.Width, (pBody.Height / _body.Size.Height));

            Pen pbodyline = new Pen(Color.Black, 4);
            pbodyline.StartCap = LineCap.Round;
            pbodyline.EndCap = LineCap.Round;

            Pen pbodylineSel = new Pen(Color.Green, 4);
            pbodylineSel.StartCap = LineCap.Round;
            pbodylineSel.EndCap = LineCap.Round;

            Pen pbodylinewait = new Pen(Color.Turquoise, 4);
            pbodylinewait.StartCap = LineCap.Round;
            pbodylinewait.EndCap = LineCap.Round;

            // jallok follows the trunk chain. jisok restarts from it for each limb, and jdok
            // follows only the wrist-to-hand bone.
            bool jallok = false;

            if (!float.IsNaN(_body[Joint.Head].Point.X))
            {
                gr.FillEllipse(Brushes.Gray, new RectangleF(_body[Joint.Head].Point.X - 16,
                                                            _body[Joint.Head].Point.Y - 16, 32, 32));
                gr.FillEllipse(Brushes.Red, new RectangleF(_body[Joint.Head].Point.X - 5,
                                                           _body[Joint.Head].Point.Y - 5, 10, 10));
                jallok = true;
            }
            jallok = DrawBone(gr, pbodyline, Joint.Head, Joint.Neck, jallok);
            jallok = DrawBone(gr, pbodyline, Joint.Neck, Joint.SpineShoulder, jallok);
            var jisok = jallok;
            jisok = DrawBone(gr, pbodyline, Joint.SpineShoulder, Joint.ShoulderRight, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.ShoulderRight, Joint.ElbowRight, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.ElbowRight, Joint.WristRight, jisok);
            var jdok = jisok;

            // A closed hand draws its hand and thumb-tip bones green, a lasso hand turquoise, and
            // any other state black.
            var phand = (_body.RightHand == HandSt.Closed) ?
                    pbodylineSel :
                    (_body.RightHand == HandSt.Lasso) ? pbodylinewait : pbodyline;
            jdok = DrawBone(gr, phand, Joint.WristRight, Joint.HandRight, jdok);
            // The thumb bones branch off the wrist, so they continue the arm's flag rather than
            // the hand's.
            jisok = DrawBone(gr, pbodyline, Joint.WristRight, Joint.ThumbRight, jisok);
            jisok = DrawBone(gr, phand, Joint.ThumbRight, Joint.TipRight, jisok);
            // Each left limb starts again from the trunk flag, so a gap in the right arm does not
            // suppress it.
            jisok = jallok;
            jisok = DrawBone(gr, pbodyline, Joint.SpineShoulder, Joint.ShoulderLeft, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.ShoulderLeft, Joint.ElbowLeft, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.ElbowLeft, Joint.WristLeft, jisok);
            jdok = jisok;

            phand = (_body.LeftHand == HandSt.Closed) ?
                    pbodylineSel :
                    (_body.LeftHand == HandSt.Lasso) ? pbodylinewait : pbodyline;
            jdok = DrawBone(gr, phand, Joint.WristLeft, Joint.HandLeft, jdok);
            jisok = DrawBone(gr, pbodyline, Joint.WristLeft, Joint.ThumbLeft, jisok);
            jisok = DrawBone(gr, phand, Joint.ThumbLeft, Joint.TipLeft, jisok);

            jallok = DrawBone(gr, pbodyline, Joint.SpineShoulder, Joint.SpineMid, jallok);
            jallok = DrawBone(gr, pbodyline, Joint.SpineMid, Joint.SpineBase, jallok);

            jisok = jallok;
            jisok = DrawBone(gr, pbodyline, Joint.SpineBase, Joint.HipRight, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.HipRight, Joint.KneeRight, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.KneeRight, Joint.AnkleRight, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.AnkleRight, Joint.FootRight, jisok);

            jisok = jallok;
            jisok = DrawBone(gr, pbodyline, Joint.SpineBase, Joint.HipLeft, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.HipLeft, Joint.KneeLeft, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.KneeLeft, Joint.AnkleLeft, jisok);
            jisok = DrawBone(gr, pbodyline, Joint.AnkleLeft, Joint.FootLeft, jisok);

            pbodyline.Dispose();
            pbodylineSel.Dispose();
            pbodylinewait.Dispose();

            // The transform is cleared so the next paint starts untransformed.
            gr.ResetTransform();
        }

        private void pBody_Paint(object sender, PaintEventArgs e)
        {
            if (_body != null)
            {
                if (!string.IsNullOrEmpty(this._normBody))
                {
                    using (var font = new Font("Arial", 12))
                    {
                        // Drawn before DrawBody sets its transform, so the text stays in panel
                        // pixels at the top left.
                        e.Graphics.DrawString(this._normBody, font, Brushes.Black, 0, 0);
                    }
                }

                DrawBody(e.Graphics);
                // Each edge panel turns red while the body reports clipping on that side and
                // returns to white otherwise.
                if (_body.Clip.Top)
                {
                    pClipTop.BackColor = Color.Red;
                }
                else
                {
                    pClipTop.BackColor = Color.White;
                }

                if (_body.Clip.Left)
                {
                    pClipLeft.BackColor = Color.Red;
                }
                else
                {
                    pClipLeft.BackColor = Color.White;
                }

                if (_body.Clip.Bottom)
                {
                    pClipBottom.BackColor = Color.Red;
                }
                else
                {
                    pClipBottom.BackColor = Color.White;
                }

                if (_body.Clip.Right)
                {
                    pClipRight.BackColor = Color.Red;
                }
                else
                {
                    pClipRight.BackColor = Color.White;
                }
            }
        }

        private void bPlay_Click(object sender, EventArgs e)
        {
            try
            {
                _sensor.Start();
                // If Start throws, the button states are left unchanged and only the message is
                // shown.
                bPlay.Enabled = false;
                bStop.Enabled = true;
                // Resets the clock so the first normalization waits 100 ms after Play.
                _lastFrame = DateTime.Now;
                bgBodyReader.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            try
            {
                bgBodyReader.CancelAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Runs on the worker thread and polls NextBody as fast as it returns. CancelAsync from
        /// Stop or closing is only noticed at the top of each iteration.
        /// </summary>
        private void bgBodyReader_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                if (bgBodyReader.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                var body = _sensor.NextBody;

                // Empty reads are skipped; each body goes to bgBodyReader_ProgressChanged on the
                // UI thread.
                if (body != null)
                    bgBodyReader.ReportProgress(1, body);
            }
        }

        private void bgBodyReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is BodyVector)
            {
                this._body = e.UserState as BodyVector;
                // Normalization, colouring and Refresh run at most once per 100 ms; frames in
                // between only replace _body.
                if (DateTime.Now.Subtract(_lastFrame).TotalMilliseconds>=100)
                {
                    _lastFrame = DateTime.Now;
                    var Body = new KinectInterface.Normalization.NormalizedBody(_body);
                    this._normBody = Body.CompleteBody;
                    
                    var IziqForearm = int.Parse(Body.LeftForearm);
                    var DerForearm = int.Parse(Body.RightForearm);
                    // Codes 5 to 7 inclusive count. Both forearms in range gives pink, only the
                    // left yellow, only the right cyan, and neither white.
                    if ((IziqForearm >= 5 && IziqForearm <= 7) && (DerForearm >= 5 && DerForearm <= 7))
                    {
                        pBody.BackColor = Color.Pink;
                    }
                    else
                        if (IziqForearm >= 5 && IziqForearm <= 7)
                    {
                        pBody.BackColor = Color.Yellow;
                    }
                    else
                        if (DerForearm >= 5 && DerForearm <= 7)
                    {
                        pBody.BackColor = Color.Cyan;
                    }
                    else
                        pBody.BackColor = Color.White;
                    // Refresh repaints at once, so pBody_Paint draws the _body stored just above.
                    pBody.Refresh();
                }
            }
        }

        /// <summary>
        /// Closing the window while Play runs ends the loop and stops the sensor here, since
        /// RunWorkerCompleted no longer runs once the window is gone.
        /// </summary>
        private void Gestures_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bgBodyReader.IsBusy)
            {
                bgBodyReader.CancelAsync();
                // Stops the sensor at once instead of waiting for the loop to end.
                _sensor.Stop();
            }
        }

        /// <summary>
        /// Runs after cancellation or an error from DoWork. The finally block re-enables Play even
        /// when Stop throws.
        /// </summary>
        private void bgBodyReader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            try
            {
                _sensor.Stop();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                bPlay.Enabled = true;
                bStop.Enabled = false;
            }
        }
    }
}
