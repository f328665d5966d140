// Stand-in for the DirectX managed library: the Direct3D enumerations (only the members used; the values are its own).

using System;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>Whether the device is a hardware one.</summary>
    public enum DeviceType
    {
        Hardware = 1
    }

    /// <summary>How a device is created.</summary>
    [Flags]
    public enum CreateFlags
    {
        FpuPreserve = 1,
        SoftwareVertexProcessing = 2
    }

    /// <summary>How the back buffer is shown.</summary>
    public enum SwapEffect
    {
        Flip = 1
    }

    /// <summary>The format of the depth buffer.</summary>
    public enum DepthFormat
    {
        D16 = 1
    }

    /// <summary>Which buffers Device.Clear clears.</summary>
    [Flags]
    public enum ClearFlags
    {
        Target = 1,
        ZBuffer = 2
    }

    /// <summary>Which transform Device.SetTransform sets.</summary>
    public enum TransformType
    {
        World = 1
    }

    /// <summary>Which triangles are culled (not drawn).</summary>
    public enum Cull
    {
        CounterClockwise = 1
    }

    /// <summary>How triangles are filled.</summary>
    public enum FillMode
    {
        WireFrame = 1,
        Solid = 2
    }

    /// <summary>The kind of light.</summary>
    public enum LightType
    {
        Directional = 1
    }

    /// <summary>How the vertices of a draw call form primitives.</summary>
    public enum PrimitiveType
    {
        LineList = 1,
        TriangleList = 2
    }

    /// <summary>How a buffer is used.</summary>
    [Flags]
    public enum Usage
    {
        WriteOnly = 1,
        Dynamic = 2
    }

    /// <summary>The memory a buffer lives in.</summary>
    public enum Pool
    {
        Default = 0
    }

    /// <summary>How a buffer is locked (only 0, no flag, is used).</summary>
    [Flags]
    public enum LockFlags
    {
        None = 0
    }

    /// <summary>The parts of a vertex.</summary>
    [Flags]
    public enum VertexFormats
    {
        Position = 1,
        Normal = 2,
        Diffuse = 4
    }
}
