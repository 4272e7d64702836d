/*
 * Shows a rating as five star images in half-star steps and lets the user set a whole-star rating
 * by clicking. The Value setter stores the number unchanged and picks a full, half or empty image
 * for each of the five stars from it; the click handlers write 1 to 5 through that same setter
 * unless ReadOnly is set. ReadOnly only switches the stars' cursors and blocks those clicks.
 */
using System;
using DevExpress.XtraEditors;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Widgets.Dx
{
    public partial class StarRatingEdit : XtraUserControl
    {
        /// <summary>
        /// Checked by each click handler; the Value setter does not read it, so code can still
        /// change the rating while it is true.
        /// </summary>
        private bool _ReadOnly;
        /// <summary>
        /// The last value assigned, kept as given: out-of-range numbers such as -1 or 7 are stored
        /// as they are and only affect which images are shown.
        /// </summary>
        private double _Value;

        public StarRatingEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Star k (1 to 5) is full when value &gt;= k - 0.25, half when value is in [k - 0.75, k -
        /// 0.25), and empty below that, so the display rounds to the nearest half star with
        /// inclusive lower bounds. Example: 3.3 falls in [3.25, 3.75), giving three full stars, a
        /// half fourth and an empty fifth; exactly 0.75 gives one full star.
        /// </summary>
        public virtual double Value
        {
            get { return _Value; }
            set
            {
                _Value = value;

                // Negative values land in this first branch with all stars empty, and values of
                // 4.75 or more, including anything above 5, show all five full.
                if (value < 0.25)
                {
                    _Star1PictureBox.Image = Resources.Star_Y_empty;
                    _Star2PictureBox.Image = Resources.Star_Y_empty;
                    _Star3PictureBox.Image = Resources.Star_Y_empty;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 0.25 && value < 0.75)
                {
                    _Star1PictureBox.Image = Resources.Star_Y_half;
                    _Star2PictureBox.Image = Resources.Star_Y_empty;
                    _Star3PictureBox.Image = Resources.Star_Y_empty;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 0.75 && value < 1.25)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y_empty;
                    _Star3PictureBox.Image = Resources.Star_Y_empty;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 1.25 && value < 1.75)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y_half;
                    _Star3PictureBox.Image = Resources.Star_Y_empty;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 1.75 && value < 2.25)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y_empty;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 2.25 && value < 2.75)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y_half;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 2.75 && value < 3.25)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y;
                    _Star4PictureBox.Image = Resources.Star_Y_empty;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 3.25 && value < 3.75)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y;
                    _Star4PictureBox.Image = Resources.Star_Y_half;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 3.75 && value < 4.25)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y;
                    _Star4PictureBox.Image = Resources.Star_Y;
                    _Star5PictureBox.Image = Resources.Star_Y_empty;
                }
                else if (value >= 4.25 && value < 4.75)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y;
                    _Star4PictureBox.Image = Resources.Star_Y;
                    _Star5PictureBox.Image = Resources.Star_Y_half;
                }
                else if (value >= 4.75)
                {
                    _Star1PictureBox.Image = Resources.Star_Y;
                    _Star2PictureBox.Image = Resources.Star_Y;
                    _Star3PictureBox.Image = Resources.Star_Y;
                    _Star4PictureBox.Image = Resources.Star_Y;
                    _Star5PictureBox.Image = Resources.Star_Y;
                }
            }
        }

        /// <summary>
        /// Setting true gives all five stars the default cursor and false gives the hand cursor,
        /// which matches the Hand cursor the designer assigns at start, when _ReadOnly is false.
        /// </summary>
        public virtual bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;

                if (value)
                {
                    _Star1PictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                    _Star2PictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                    _Star3PictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                    _Star4PictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                    _Star5PictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    _Star1PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
                    _Star2PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
                    _Star3PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
                    _Star4PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
                    _Star5PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
                }
            }
        }

        /// <summary>
        /// Each star's click handler sets Value to that star's number; for example 1 falls in
        /// [0.75, 1.25) and fills only the first star. Clicks never produce 0 or a half step, so
        /// only code can set those values.
        /// </summary>
        private void _Star1PictureBox_Click(object sender, EventArgs e)
        {
            if (!_ReadOnly)
            {
                Value = 1;
            }
        }

        private void _Star2PictureBox_Click(object sender, EventArgs e)
        {
            if (!_ReadOnly)
            {
                Value = 2;
            }
        }

        private void _Star3PictureBox_Click(object sender, EventArgs e)
        {
            if (!_ReadOnly)
            {
                Value = 3;
            }
        }

        private void _Star4PictureBox_Click(object sender, EventArgs e)
        {
            if (!_ReadOnly)
            {
                Value = 4;
            }
        }

        private void _Star5PictureBox_Click(object sender, EventArgs e)
        {
            if (!_ReadOnly)
            {
                Value = 5;
            }
        }
    }
}
