/*
 * Plain data holder pairing an operation with a path, a value, an optional index and a flag.
 */
namespace Norrivio.Xsb.Utils
{
    public class PersonUpdateTask
    {
        public OperationType operation;

        public string path;
        public object value;
        public long? personIndex;
        public bool isPackagePath;
    }
}
