/*
 * An enumerator that can also step backwards and be set to a position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ralnovan.Core.IO
{
    public interface IIterator<T>:IEnumerator<T>,IEnumerator,IDisposable
    {
        bool MovePrev();
        int Position { get; set; }
    }

}
