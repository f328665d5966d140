/*
 * Lets a collection hand out an IIterator over its items.
 */
namespace Ralnovan.Core.IO
{
    public interface IIterable<T>
    {
        IIterator<T> GetIterator();
    }
}
