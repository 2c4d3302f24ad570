/*
 * Holds a built address string together with its validКЛАДР flag.
 */
using Newtonsoft.Json;

namespace AddressEngine
{
    public class CompileAddressResponse
    {
        public string addressString { get; set; }
        public bool validКЛАДР { get; set; }
    }
}
