using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RalnoVan.UI.Views
{
    public class ColorScale : UserControl
    {
        #region Private Fields

        /// <summary>
        /// The caption a new scale shows, and the one the designer leaves out.
        /// </summary>
        private const string DefaultLabel = "Frequency Amplitude (dBm)";

        private string _labelText = DefaultLabel;
        private Font _labelFont;

        #endregion Private Fields

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorScale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.Name = "ColorScale";
            this.Size = new System.Drawing.Size(150, 490);
            this.ResumeLayout(false);


        }

        #endregion

        #region Private Fields

        private int _margin = 8;

        private float _minValue = 0f;
        private float _maxValue = 255f;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Public Constructors

        public ColorScale()
        {
            InitializeComponent();

            // Falls back to the control's font so the caption font is never null after
            // construction.
            if (_labelFont == null)
                _labelFont = this.Font;
        }

        #endregion Public Constructors

        #region Public Properties

        [Browsable(true)]
        [Description("Specifies the font for the label text.")]
        public Font LabelFont
        {
            get { return _labelFont; }
            set
            {
                _labelFont = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Description("Specifies the color scale label text.")]
        [DefaultValue(DefaultLabel)]
        public String Label
        {
            get { return _labelText; }
            set
            {
                _labelText = value;
                this.Invalidate();
            }
        }


        [Browsable(true)]
        [Description("Specifies the min value for the color scale.")]
        [DefaultValue(0)]
        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Description("Specifies the min value for the color scale.")]
        [DefaultValue(0)]
        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                this.Invalidate();
            }
        }

        #endregion Public Properties

        #region Protected Methods


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.Invalidate();
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            //clear background (should be in background!)
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(25, this.BackColor)))
                graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);

            // Layout constants
            int cellOffset = 4;

            // Find layout boundaries for color scale
            int colorLabelRange = (Height - (2 * _margin)) / cellOffset;

            // Find increment of frequency amplitude value per color cell
            float ampIncrement = (_maxValue - _minValue) / colorLabelRange;

            // Starting frequency amplitude for color bar
            float labelValue = _minValue + ampIncrement / 2;

            // Check label widths to find maximum label width.
            //  Labels are first and last options.
            String testLabel = Math.Round(labelValue).ToString();
            // Measures the bottom value first. The wider of the bottom and top labels then sets
            // the space reserved for numbers.
            SizeF maxLabelWidth = graphics.MeasureString(testLabel, Font);
            // This reassignment also sets the starting point of the loop, so cells run from the
            // top value at the top down toward the minimum.
            labelValue = _maxValue - ampIncrement / 2;
            testLabel = Math.Round(labelValue).ToString();
            maxLabelWidth = (graphics.MeasureString(testLabel, Font).Width < maxLabelWidth.Width) ? maxLabelWidth : graphics.MeasureString(testLabel, Font);

            // Reserves both margins, the widest number and one text height for the rotated
            // caption. The rest is the width of the colour bar.
            int cellWidth = (int)(Width - (_margin * 2 + maxLabelWidth.Width + maxLabelWidth.Height));
            // Right-aligns the bar, leaving one margin on the right side.
            int cellLeft = Width - cellWidth - _margin;
            // Centres the cells vertically. With Height 490 and margin 8 there are (490 - 16) / 4
            // = 118 cells of 4 px, so the top is (490 - 472) / 2 = 9.
            int labelTop = (Height - cellOffset * colorLabelRange) / 2;

            // Set label resolution
            int labelDisplayRate = Font.Height * 2 / cellOffset;
            // Keeps the rate at least 1 so the modulo below never divides by zero. With a 13 px
            // font, 26 / 4 = 6, so a number is drawn every 6th cell, about 24 px apart.
            labelDisplayRate = (labelDisplayRate > 1) ? labelDisplayRate : 1;

            SizeF offset = new SizeF();

            int cellHeight = cellOffset;

            // Create drawing brush
            Rectangle cellSize = new Rectangle(cellLeft, labelTop, cellWidth, cellOffset);
            using (SolidBrush brush = new SolidBrush(Color.Transparent))
            {
                // If Height is below two margins plus one cell, the range is 0 and no cells are
                // drawn.
                for (int i = 0; i < colorLabelRange; i++)
                {
                    // Paint color cell same as wifi graph
                    brush.Color = ColorCalculator.GetColorUsingAlgorithm(labelValue, _minValue, _maxValue);
                    graphics.FillRectangle(brush, cellSize);

                    // Draw amp value for label
                    if (i % labelDisplayRate == 0)
                    {
                        testLabel = Math.Round(labelValue).ToString();

                        maxLabelWidth = graphics.MeasureString(testLabel, Font);
                        offset = new SizeF();
                        // The brush is reused for text, and its colour is set again at the top of
                        // each pass.
                        brush.Color = ForeColor;
                        // Places the number to the left of its cell with a 4 px gap, and 2 px
                        // higher to line up with the cell.
                        offset.Width = -(maxLabelWidth.Width + cellOffset);
                        offset.Height = -2;

                        graphics.DrawString(testLabel, Font, brush, (PointF)cellSize.Location + offset);
                    }
                    // Steps one cell's worth of amplitude downward. For a 0 to 255 range over 118
                    // cells, that is about 2.16 per cell.
                    labelValue -= ampIncrement;
                    cellSize.Offset(0, cellHeight);
                }
            }

            // The caption is drawn after the cells so it sits on top of them.
            DrawLabel();
        }

        #endregion Protected Methods

        /// <summary>
        /// Draw a vertical text label in bottom left corner of color scale
        /// </summary>
        private void DrawLabel()
        {
            // Get graphics context
            Graphics graphics = this.CreateGraphics();

            // Find dimensions of label
            SizeF size = graphics.MeasureString(_labelText, _labelFont);

            // Make rotation point just left and middle of typeface
            PointF point = new PointF((float)(_margin - 4), this.Height / 2f);

            // Rotate about specified point
            Matrix transform = graphics.Transform;
            // Rotating -90 degrees about the left-middle point makes the caption read from bottom
            // to top, centred on the control's height.
            transform.RotateAt(-90, point);
            graphics.Transform = transform;
            transform.Dispose();

            // Create string format for center-aligned drawing of text
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            // Centre alignment in the rotated frame centres the text along the control's vertical
            // middle.
            sf.Alignment = StringAlignment.Center;

            // text color
            SolidBrush brush = new SolidBrush(this.ForeColor);

            // draw the text centred on point in the rotated frame
            graphics.DrawString(_labelText, _labelFont, brush, point, sf);
            // Cleanup graphics context
            graphics.Dispose();
            brush.Dispose();
            sf.Dispose();
        }
    }
}
