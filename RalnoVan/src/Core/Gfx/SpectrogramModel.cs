/*
 * Renders a scrolling 3D spectrogram surface with Managed DirectX. Each sweep raised by the
 * DataWindow's HeadDataAdded event becomes the newest row of a byte grid, and every older row
 * moves up one. The affected rows of a lit, colored triangle mesh are then rebuilt from that grid.
 * The constructor's steps depend on each other and must stay in order: noise floor and scale
 * first, then the grid, the gray axis-line vertices, the device buffers and the text labels. CPU
 * arrays are the source of truth, and Created handlers copy them back into the Default-pool
 * buffers whenever Direct3D recreates those buffers.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using RalnoVan.Utils;
using RalnoVan.UI;
using Ralnovan.Core.IO;

namespace Ralnovan.Core.Gfx
{
    public class SpectrogramModel : GraphicsNode
    {
        /// <summary>
        /// Supplies the Direct3D device through its Device property for buffer creation and
        /// drawing; the same object is handed to every Text label.
        /// </summary>
        GraphicsDevice _device;

        /// <summary>
        /// Device copy of _grid.Vertices for the lit surface; UpdateGeometry rewrites all of it
        /// after each change and OnVertexBufferCreated reloads it.
        /// </summary>
        Microsoft.DirectX.Direct3D.VertexBuffer _vertBuffer;
        /// <summary>
        /// 32-bit indices taken from _grid.Indices, written at creation and again only when the
        /// buffer is recreated.
        /// </summary>
        Microsoft.DirectX.Direct3D.IndexBuffer  _indices;
        /// <summary>
        /// Device copy of _lineVertices for the unlit axis lines.
        /// </summary>
        Microsoft.DirectX.Direct3D.VertexBuffer _lineBuffer;

        DataWindow _dataWindow;
        /// <summary>
        /// One byte per grid vertex, indexed [row, column]; the last row holds the newest sweep and
        /// row 0 the oldest.
        /// </summary>
        byte [,]   _rawData;
        Grid       _grid;

        /// <summary>
        /// Endpoint pairs for a line list; its length sets both the line buffer size and the
        /// primitive count used in Draw.
        /// </summary>
        Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] _lineVertices;

        /// <summary>
        /// Number of frequency steps across the x axis: span divided by deltaFreq, possibly
        /// fractional. Resolution / 1000 is integer division, so for example 1500 counts as 1. With
        /// Resolution 100000 and 256 samples the span is 25600, the step is 5000 and xSteps is
        /// 5.12, so loops written as i &lt;= xSteps run for i = 0 to 5.
        /// </summary>
        private float xSteps
        {
            get
            {
                uint minFreq = _dataWindow.Header.Frequency;
                uint maxFreq = _dataWindow.Header.Frequency + (_dataWindow.Header.Resolution / 1000) * _dataWindow.Header.Samples;
                float span = maxFreq - minFreq;
                // Recomputed from the header on every read; the same value sizes the grid-line
                // array and bounds both the label and grid-line loops.
                return (span / deltaFreq);
            }
        }

        /// <summary>
        /// Picks a round frequency step from the span. For spans up to 500000 this keeps the number
        /// of steps at ten or fewer; above 500000 the step stays at 100000 and the step count grows
        /// with the span.
        /// </summary>
        private uint deltaFreq
        {
            get
            {
               uint minFreq = _dataWindow.Header.Frequency;
               uint maxFreq = _dataWindow.Header.Frequency + (_dataWindow.Header.Resolution / 1000) * _dataWindow.Header.Samples;
               float span = maxFreq - minFreq;
               uint freqStep = 100000;
               // MHz scope
               if (span <= 10000) { freqStep = 1000; }
               else if (span <= 50000) { freqStep = 5000; }
               else if (span <= 100000) { freqStep = 10000; }
               else if (span <= 500000) { freqStep = 50000; }
               else { freqStep = 100000; }
           
               return freqStep;
            }
        }

        #region CreateLabel

        /// <summary>
        /// Adds Text child nodes for both axes. Frequency labels go one per deltaFreq step along x.
        /// Eleven amplitude labels go up the vertical axis. All positions come from the grid's
        /// first and last vertices and are scaled by the grid's DeltaZ.
        /// </summary>
        private void CreateLabels()
        {
            Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored first = _grid.Vertices[0];
            Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored last = _grid.Vertices[_grid.Vertices.Length - 1];

            // The vertical extent equals the Y that UpdateGeometry gives a value of SamplesHeight:
            // (SamplesHeight - cutoff) * _ampScale.
            float xtotal = Math.Abs(last.X - first.X);
            float ytotal = _height*_ampScale;

            // setup frequency labels (x axis)
            uint minFreq = _dataWindow.Header.Frequency;
            uint maxFreq = _dataWindow.Header.Frequency
                + (_dataWindow.Header.Resolution / 1000) * _dataWindow.Header.Samples;
            uint ySteps = 10;
            // Uses the same x spacing as the vertical lines in CreateGridLineVertices, shifted
            // left by the label offset.
            float xInc = xtotal / xSteps;
            float yInc = ytotal / ySteps;

            // Example: AmpOffset 10000, AmpResolution 500, cutoff 40 and height 160 give minAmp 10
            // + 0.5 * 40 = 30 and maxAmp 30 + 80 = 110. deltaAmp is then 8, so the labels read
            // 30.0, 38.0, and so on up to 110.0.
            float minAmp = _dataWindow.Header.AmpOffset / 1000.0f
                + (_dataWindow.Header.AmpResolution / 1000.0f) * _noiseFloorCutoff;
            float maxAmp = minAmp + ((_dataWindow.Header.AmpResolution / 1000.0f) * _height);
            float deltaAmp = (maxAmp - minAmp) / ySteps;

            // Labels start eight DeltaZ units left of the grid, below it and slightly in front of
            // its last Z, so they sit outside the surface.
            float labelX = first.X - (8 /*frequency string max length*/ * _grid.DeltaZ);
            float labelY = first.Y - (15 * _grid.DeltaZ);
            float labelZ = last.Z - (3 * _grid.DeltaZ);

            Microsoft.DirectX.Vector3 scale = new Microsoft.DirectX.Vector3(10.0f, 10.0f, 10.0f) * _grid.DeltaZ;

            // create X axis labels...
            for (int i = 0; i <= xSteps; i++)
            {
                // The text is the current frequency divided by 1000 as a whole number; minFreq
                // then advances by one deltaFreq.
                Ralnovan.Core.Gfx.Text text = new Text((minFreq / 1000).ToString(), _device);
                Add(text);
                text.Position = new Microsoft.DirectX.Vector3(labelX, labelY, labelZ);
                text.Scaling = scale;
                labelX += xInc;
                minFreq += deltaFreq;
            }

            // create Y axis labels...
            labelY = first.Y - (4 * _grid.DeltaZ);
            labelZ = last.Z - (3 * _grid.DeltaZ);

           

            // i runs from 0 to 10, giving eleven amplitude labels, so both ends of the range are
            // labeled.
            for (int i = 0; i <= ySteps; i++)
            {
                string ampValue = minAmp.ToString("f1");
                Ralnovan.Core.Gfx.Text text = new Text(ampValue, _device);
                Add(text);
                // Shifts each label left in proportion to its string length, so longer values
                // start further left and the right ends line up near the grid edge.
                labelX = first.X - (ampValue.Length * 5 * _grid.DeltaZ);
                text.Position = new Microsoft.DirectX.Vector3(labelX, labelY, labelZ);
                text.Scaling = scale;
                labelY += yInc;
                minAmp += deltaAmp;
            }
        }

        #endregion

        #region CreateGridLineVertices

        /// <summary>
        /// Builds the light gray axis lines as endpoint pairs. The lines form a floor grid plus two
        /// upright walls, one at first.Z and one at first.X. In this method ytotal is the depth
        /// extent in Z and ztotal is the height in Y.
        /// </summary>
        private Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] CreateGridLineVertices()
        {
            Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored first = _grid.Vertices[0];
            Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored last = _grid.Vertices[_grid.Vertices.Length - 1];

            int color = System.Drawing.Color.FromArgb(204, 204, 204).ToArgb();
            float xtotal = Math.Abs(last.X - first.X);
            float ytotal = Math.Abs(last.Z - first.Z);
            float ztotal = _height*_ampScale;
            // Milestones to show on the chart. Not dependant on the number of channels showing.
            int ysize = 10;
            int zsize = 10;

            float xIncrement = xtotal / xSteps;
            float yIncrement = ytotal / ysize;
            float zIncrement = ztotal / zsize;

            // Four vertices per step in each of the three loops plus 4 for the far edge: (4 *
            // (floor(xSteps)+2)) covers the x loop and its extra 4 slots. The size must match the
            // loops or indexing runs past the end.
            int total = ((4 * ((int)Math.Floor(xSteps) + 2)) + ((zsize + 1) * 4) + ((ysize + 1) * 4));
            // Example: xSteps 5.12 gives 4 * (5 + 2) + 11 * 4 + 11 * 4 = 116 vertices, drawn as 58
            // lines.
            Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] lineVertices = new Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[total];
            int iIndex = 0;

            // Each x step adds two segments: one across the floor from first.Z to last.Z, and one
            // rising ztotal at the front edge.
            for (int i = 0; i <= xSteps; i++)
            {
                lineVertices[iIndex].X = first.X + (i * xIncrement);
                lineVertices[iIndex].Y = first.Y;
                lineVertices[iIndex].Z = first.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;
                lineVertices[iIndex].X = first.X + (i * xIncrement);
                lineVertices[iIndex].Y = first.Y;
                lineVertices[iIndex].Z = last.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;

                lineVertices[iIndex].X = first.X + (i * xIncrement);
                lineVertices[iIndex].Y = first.Y;
                lineVertices[iIndex].Z = first.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;
                lineVertices[iIndex].X = first.X + (i * xIncrement);
                lineVertices[iIndex].Y = first.Y + ztotal;
                lineVertices[iIndex].Z = first.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;
            }

            // first left line surface
            lineVertices[iIndex].X = last.X;
            lineVertices[iIndex].Y = first.Y;
            lineVertices[iIndex].Z = first.Z;
            lineVertices[iIndex].Color = color;
            iIndex++;
            lineVertices[iIndex].X = last.X;
            lineVertices[iIndex].Y = first.Y;
            lineVertices[iIndex].Z = last.Z;
            lineVertices[iIndex].Color = color;
            iIndex++;

            // bottom left to back left
            lineVertices[iIndex].X = last.X;
            lineVertices[iIndex].Y = first.Y;
            lineVertices[iIndex].Z = first.Z;
            lineVertices[iIndex].Color = color;
            iIndex++;
            lineVertices[iIndex].X = last.X;
            lineVertices[iIndex].Y = first.Y + ztotal;
            lineVertices[iIndex].Z = first.Z;
            lineVertices[iIndex].Color = color;
            iIndex++;

            // Eleven height levels, each adding a line along Z on the first.X wall and a line
            // along X on the first.Z wall.
            for (int i = 0; i <= zsize; i++)
            {
                lineVertices[iIndex].X = first.X;
                lineVertices[iIndex].Y = first.Y + (i * zIncrement);
                lineVertices[iIndex].Z = first.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;
                lineVertices[iIndex].X = first.X;
                lineVertices[iIndex].Y = first.Y + (i * zIncrement);
                lineVertices[iIndex].Z = last.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;

                lineVertices[iIndex].X = first.X;
                lineVertices[iIndex].Y = first.Y + (i * zIncrement);
                lineVertices[iIndex].Z = first.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;
                lineVertices[iIndex].X = last.X;
                lineVertices[iIndex].Y = first.Y + (i * zIncrement);
                lineVertices[iIndex].Z = first.Z;
                lineVertices[iIndex].Color = color;
                iIndex++;
            }

            // Eleven depth positions stepped by subtracting yIncrement from first.Z. Each adds a
            // floor line across X and a vertical line on the first.X wall.
            for (int i = 0; i <= ysize; i++)
            {
                lineVertices[iIndex].X = first.X;
                lineVertices[iIndex].Y = first.Y;
                lineVertices[iIndex].Z = first.Z - (i * yIncrement);
                lineVertices[iIndex].Color = color;
                iIndex++;
                lineVertices[iIndex].X = last.X;
                lineVertices[iIndex].Y = first.Y;
                lineVertices[iIndex].Z = first.Z - (i * yIncrement);
                lineVertices[iIndex].Color = color;
                iIndex++;

                lineVertices[iIndex].X = first.X;
                lineVertices[iIndex].Y = first.Y;
                lineVertices[iIndex].Z = first.Z - (i * yIncrement);
                lineVertices[iIndex].Color = color;
                iIndex++;
                lineVertices[iIndex].X = first.X;
                lineVertices[iIndex].Y = first.Y + ztotal;
                lineVertices[iIndex].Z = first.Z - (i * yIncrement);
                lineVertices[iIndex].Color = color;
                iIndex++;
            }

            return lineVertices;
        }

        #endregion

        /// <summary>
        /// The info values set the vertical model. minTypicalRssi becomes the noise floor and the
        /// color-range minimum, SamplesHeight becomes the color-range maximum, and their difference
        /// is the value height.
        /// </summary>
        public SpectrogramModel(DataWindow dataWindow, GraphicsDevice device, int depth, Ralnovan.Core.Utils.StreamInfo info)
            : base(null)
        {
            _device = device;
            _dataWindow = dataWindow;
            _info = info;

            _noiseFloorCutoff = _info.minTypicalRssi;
            _colorRangeMin = _noiseFloorCutoff;
            _colorRangeMax = _info.SamplesHeight;

            _height = _info.SamplesHeight - _info.minTypicalRssi;
            // A value of SamplesHeight ends up at Y = 0.65 * Samples. Example: Samples 500,
            // SamplesHeight 200 and minTypicalRssi 40 give height 160 and scale 2.03, so 200 maps
            // to (200 - 40) * 2.03, about 325.
            _ampScale = ((float)dataWindow.Header.Samples / (float)_height) * 0.65f;

            // create grid from the actual attributes of the data set
            CreateGrid(dataWindow.Header.Samples, depth);

            // create gray axes lines
            _lineVertices = CreateGridLineVertices();

            // create frame buffers...
            CreateBuffers();

            // create axes labels when possible. DLL may be out of date (Yah... completely lame)
            bool created = true;
            // Any exception from CreateLabels is caught so construction still finishes; the user
            // is then asked whether to open the update address held in the resources.
            try
            {
                CreateLabels();	
            }
            catch (System.Exception)
            {
                created = false;
            }

            // Subscribed only after the buffers exist, so the first sweep can write into them.
            _dataWindow.HeadDataAdded += OnHeadDataAdded;

            if (false == created)
            {
               if (DialogResult.Yes == MessageBox.Show(ResourceService.GetString("UpdateDirectXDialog"), ResourceService.GetString("DirectXNotUpdated"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                   try
                   {
                       // Any failure to launch the address is ignored.
                       Process.Start(ResourceService.GetString("UpdateDirectXURL"));
                   }
                   catch (System.Exception)
                   {
                   }
                }
            }
        }

        void OnHeadDataAdded(object sender, DataWindowEventArgs e)
        {
            UpdateData(e.CurrentSweep);
        }

        /// <summary>
        /// _rawData takes its size from the grid's Rows and Columns rather than from the arguments,
        /// so the two always match.
        /// </summary>
        void CreateGrid(int width, int depth)
        {
            _grid = new Grid(depth,
                             width,
                             depth / 250.0f,
                             width / 250.0f,
                             Microsoft.DirectX.Vector3.Empty);

            _grid.ComputeNormals();

            _rawData = new byte[_grid.Rows, _grid.Columns];
            for (int row = 0; row < _grid.Rows; row++)
            {
                for (int col = 0; col < _grid.Columns; col++)
                {
                    // Rows not yet filled by a sweep compute to Y 0 whenever UpdateGeometry reads
                    // them.
                    _rawData[row, col] = (byte)_noiseFloorCutoff; // noise floor
                }
            }
        }

        /// <summary>
        /// Each buffer is disposed only if present and not already disposed, then nulled, so a
        /// second Dispose call skips it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (null != _vertBuffer && !_vertBuffer.Disposed)
            {
                _vertBuffer.Dispose();
                _vertBuffer = null;
            }
            if (null != _indices && !_indices.Disposed)
            {
                _indices.Dispose();
                _indices = null;
            }
            if (null != _lineBuffer && !_lineBuffer.Disposed)
            {
                _lineBuffer.Dispose();
                _lineBuffer = null;
            }
        }

        /// <summary>
        /// Draws the lines unlit with position-and-color vertices first, then the surface lit with
        /// normals through the index buffer; the vertex format must change between the two draws.
        /// </summary>
        public override void Draw()
        {
            Microsoft.DirectX.Direct3D.Device device = _device.Device;
            try
            {
                device.RenderState.Lighting = false;
                device.VertexFormat = Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format;
                device.SetStreamSource(0, _lineBuffer, 0);
                // A line list takes two vertices per line, hence half the array length.
                device.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, _lineVertices.Length / 2);

                device.RenderState.Lighting = true;
                device.VertexFormat = Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored.Format;
                device.SetStreamSource(0, _vertBuffer, 0);
                device.Indices = _indices;
                device.DrawIndexedPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.TriangleList,
                                                     0,
                                                     0,
                                                     _grid.Vertices.Length,
                                                     0,
                                                     _grid.Triangles);
            }
            catch (AccessViolationException)
            {
                throw new Microsoft.DirectX.Direct3D.DeviceLostException();
            }
        }

        /// <summary>
        /// Shifts every raw row up by one, which drops row 0, then writes the sweep's first Columns
        /// values into the last row.
        /// </summary>
        void UpdateData(SweepData sweep)
        {
            // move all data items up one row
            for (int row = 1; row < _grid.Rows; row++)
            {
                for (int col = 0; col < _grid.Columns; col++)
                {
                    _rawData[row - 1, col] = _rawData[row, col];
                }
            }

            // add raw data to bottom row
            for (int col = 0; col < _grid.Columns; col++)
            {
                _rawData[_grid.Rows - 1, col] = sweep[col];
            }

            // Recomputes only the bottom 2r + 3 rows, where r is the smoothing radius; for example
            // r = 0 gives 3 rows and r = 2 gives 7. The rows above keep their geometry, which
            // UpdateGeometry moves up one row to match the shifted data.
            UpdateGeometry((_smoothingRadius * 2) + 3);
        }

        /// <summary>
        /// The Created handlers refill each buffer from its CPU array when Direct3D recreates it.
        /// Each is also called once directly, because the handler is attached only after the buffer
        /// already exists.
        /// </summary>
        void CreateBuffers()
        {
            _vertBuffer = new Microsoft.DirectX.Direct3D.VertexBuffer(typeof(Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored),
                                                                      _grid.Vertices.Length,
                                                                      _device.Device,
                                                                      Microsoft.DirectX.Direct3D.Usage.Dynamic|Microsoft.DirectX.Direct3D.Usage.WriteOnly,
                                                                      Microsoft.DirectX.Direct3D.CustomVertex.PositionNormalColored.Format,
                                                                      Microsoft.DirectX.Direct3D.Pool.Default);
            _vertBuffer.Created += OnVertexBufferCreated;

            OnVertexBufferCreated(_vertBuffer, EventArgs.Empty);

            // Indices are 32-bit, matching typeof(uint), and are written once since the mesh
            // topology never changes.
            _indices = new Microsoft.DirectX.Direct3D.IndexBuffer(typeof(uint),
                                                                  _grid.Indices.Length,
                                                                  _device.Device,
                                                                  Microsoft.DirectX.Direct3D.Usage.WriteOnly,
                                                                  Microsoft.DirectX.Direct3D.Pool.Default);
            _indices.Created += OnIndexBufferCreated;

            OnIndexBufferCreated(_indices, EventArgs.Empty);

            // Creates the buffer for the hard-lines
            _lineBuffer = new Microsoft.DirectX.Direct3D.VertexBuffer(typeof(Microsoft.DirectX.Direct3D.CustomVertex.PositionColored),
                                                                      _lineVertices.Length,
                                                                      _device.Device,
                                                                      Microsoft.DirectX.Direct3D.Usage.Dynamic,
                                                                      Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format,
                                                                      Microsoft.DirectX.Direct3D.Pool.Default);
            _lineBuffer.Created += OnLineBufferCreated;
            OnLineBufferCreated(_lineBuffer, EventArgs.Empty);
        }

        /// <summary>
        /// Reloads the recreated line buffer from _lineVertices at offset 0.
        /// </summary>
        void OnLineBufferCreated(object sender, EventArgs e)
        {
            Microsoft.DirectX.Direct3D.VertexBuffer buffer = sender as Microsoft.DirectX.Direct3D.VertexBuffer;
            if (null != buffer)
            {
                buffer.SetData(_lineVertices, 0, 0);
            }
        }

        /// <summary>
        /// Reloads the recreated index buffer from _grid.Indices.
        /// </summary>
        void OnIndexBufferCreated(object sender, EventArgs e)
        {
            Microsoft.DirectX.Direct3D.IndexBuffer buffer = sender as Microsoft.DirectX.Direct3D.IndexBuffer;
            if (null != buffer)
            {
                buffer.SetData(_grid.Indices, 0, 0);
            }
        }

        /// <summary>
        /// Reloads the recreated surface buffer from _grid.Vertices, which already holds the latest
        /// geometry.
        /// </summary>
        void OnVertexBufferCreated(object sender, EventArgs e)
        {
            Microsoft.DirectX.Direct3D.VertexBuffer buffer = sender as Microsoft.DirectX.Direct3D.VertexBuffer;
            if (null != buffer)
            {
                buffer.SetData(_grid.Vertices, 0, 0);
            }
        }

        /// <summary>
        /// Recomputes every row with no upward shift; the setters use this after a smoothing or
        /// color change.
        /// </summary>
        void UpdateGeometry()
        {
            UpdateGeometry(_grid.Rows);
        }

        /// <summary>
        /// When numRows is below Rows, this assumes _rawData was shifted up one row just before,
        /// because the vertex rows above the recomputed band are shifted to match. UpdateData is
        /// the only caller that passes fewer rows.
        /// </summary>
        void UpdateGeometry(int numRows)
        {
            // Counts above Rows are clamped; at exactly Rows the shift loop below does nothing.
            if (numRows > _grid.Rows)
                numRows = _grid.Rows;

            // ==== update y values
            // move all vertices pertaining to the top rows to reside in the first (row) slots
            for (int row = 0; row < _grid.Rows - numRows; row++)
            {
                for (int col = 0; col < _grid.Columns; col++)
                {
                    int vertexOffset = row * _grid.Columns + col;
                    int nextvertexOffset = vertexOffset + _grid.Columns;

                    _grid.Vertices[vertexOffset].Y = _grid.Vertices[nextvertexOffset].Y;
                    _grid.Vertices[vertexOffset].Color = _grid.Vertices[nextvertexOffset].Color;
                    _grid.Vertices[vertexOffset].Normal = _grid.Vertices[nextvertexOffset].Normal;
                }
            }

            // update only the top rows
            for (int row = _grid.Rows - numRows; row < _grid.Rows; row++)
            {
                for (int col = 0; col < _grid.Columns; col++)
                {
                    float val = 0.0f;
                    if (0 == _smoothingRadius)
                    {
                        val = _rawData[row, col];
                    }
                    else
                    {
                        val = ComputeFilteredValue(row, col, _smoothingRadius);
                    }
                    int vertexOffset = row * _grid.Columns + col;
                    // Height is the value above the noise floor times _ampScale, so the floor sits
                    // at Y 0.
                    _grid.Vertices[vertexOffset].Y = (val - _noiseFloorCutoff) * _ampScale;
                    // Color is taken against the current color range, so changing that range needs
                    // a full recompute.
                    _grid.Vertices[vertexOffset].Color = ColorCalculator.GetColorUsingAlgorithm(val,_colorRangeMin, _colorRangeMax).ToArgb();
                }
            }

            _grid.ComputeNormals(numRows);

            if (null != _vertBuffer)
            {
                // Lock(0, 0, 0) locks the whole buffer, and the full vertex array is written each
                // time. If locking throws InvalidOperationException the device copy keeps its old
                // data, while _grid.Vertices keeps the new values for the next write or a Created
                // refill.
                try
                {
                    Microsoft.DirectX.GraphicsStream gs = _vertBuffer.Lock(0, 0, 0);
                    gs.Write(_grid.Vertices);
                    _vertBuffer.Unlock();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private bool InBounds(int row, int col)
        {
            return (row >= 0 && row < _grid.Rows && col >= 0 && col < _grid.Columns);
        }

        /// <summary>
        /// Averages a (2r+1) by (2r+1) square of raw values, dropping cells outside the grid,
        /// clamps the result up to the noise floor and adds a height boost. The boost is applied
        /// only here, so radius 0 shows raw values without it.
        /// </summary>
        private float ComputeFilteredValue(int row, int col, int radius)
        {
            float val = 0.0f;
            float denom = 0.0f;
            for (int i = row - radius; i <= row + radius; i++)
            {
                for (int j = col - radius; j <= col + radius; j++)
                {
                    if (InBounds(i,j))
                    {
                        val += _rawData[i, j];
                        denom += 1.0f;
                    }
                }
            }
            // For an in-bounds row and column the centre cell always counts, so denom is at least
            // 1.
            val = val / denom;

            val = val < _noiseFloorCutoff ? _noiseFloorCutoff : val;

            // compute offset:
            // we want the higher values to "pop-out" some more so we compute an
            // offset here according to the value
            float valOffset = 0.0f;
            int interval = 32;
            int limit = 180;
            // Each threshold the value exceeds, starting at the noise floor and rising by 32 while
            // below 180, adds 5% of the excess. Example: cutoff 40 and value 120 give 4 + 2.4 +
            // 0.8 = 7.2, so the result is 127.2. A noise floor of 180 or above adds nothing.
            for (int thresh = _noiseFloorCutoff; thresh < limit; thresh += interval)
            {
                if (val > thresh)
                {
                    valOffset += (val - thresh) * 0.05f;
                }
                else
                    break;
            }

            return val + valOffset;
        }

        /// <summary>
        /// Set from the stream info in the constructor; it is both the zero height and the lowest
        /// value the filter returns.
        /// </summary>
        private int _noiseFloorCutoff = 0;
        private float _colorRangeMin = 0f;
        private float _colorRangeMax = 255f;
        private Ralnovan.Core.Utils.StreamInfo _info = null;

        public int SmoothingRadius
        {
            set
            {
                // Redraws every row, because smoothing changes the values of all rows.
                _smoothingRadius = value;
                UpdateGeometry();
            }
            get
            {
                return _smoothingRadius;
            }
        }

        public float colorRangeMin
        {
            get
            {
                return _colorRangeMin;
            }
            set
            {
                // Clamped to at least the noise floor; with a floor of 40, setting 25 stores 40.
                // Every row is then recolored.
                _colorRangeMin = value > _noiseFloorCutoff ? value : _noiseFloorCutoff;
                UpdateGeometry();
            }
        }

        public float colorRangeMax
        {
            set
            {
                // Not clamped, unlike colorRangeMin; every row is recolored.
                _colorRangeMax = value;
                UpdateGeometry();
            }
            get
            {
                return _colorRangeMax;
            }
        }

        /// <summary>
        /// Zero means raw values are used with no averaging or boost.
        /// </summary>
        int _smoothingRadius = 0;
        /// <summary>
        /// Initial values are replaced in the constructor from the stream info.
        /// </summary>
        int _height = 200;
        float _ampScale = 1.0f;
    }
}
