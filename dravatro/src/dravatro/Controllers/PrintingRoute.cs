namespace dravatro.Controllers
{
    public abstract class PrintingRoute
    {
        // `/api/v1/printing` - базовый адрес для json интерфейса
        public const string BASE_URL = "/api/v1/printing";

        // `page/{id:int}/{printAddress:bool}` - страница справки с id, признаком печати адреса
        public const string PAGE_CONTENT = "page/{id:int}/{printAddress:bool}";

        // `page/count/{id:int}/{printAddress:bool}` - количество страниц справки с id, признаком печати адреса
        public const string PAGE_ID_COUNT = "page/count/{id:int}/{printAddress:bool}";

        /// <summary>
        /// Relative to BASE_URL; the path holds no parameters.
        /// </summary>
        public const string SEMAPHORE_STATE = "page/semaphore/free";
        
        /// <summary>
        /// Relative to BASE_URL; the route for the printer list.
        /// </summary>
        public const string PRINTERS = "printers";

        /// <summary>
        /// Relative to BASE_URL; the route that starts printing with the given parameters.
        /// </summary>
        public const string PRINT = "print";
    }
}
