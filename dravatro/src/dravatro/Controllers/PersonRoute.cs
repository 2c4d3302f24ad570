namespace dravatro.Controllers
{
    public abstract class PersonRoute
    {
        // `/api/v1/person` - базовый адрес для json интерфейса
        public const string BASE_URL = "/api/v1/person";

        // `api/v1/person/add` - адрес добавления справки в json интерфейсе
        public const string ADD = "add";

        /// <summary>
        /// Relative to BASE_URL, giving /api/v1/person/update; the body is an array of update
        /// tasks.
        /// </summary>
        public const string UPDATE = "update";

        /// <summary>
        /// Relative to BASE_URL, giving /api/v1/person/remove with the index as a parameter.
        /// </summary>
        public const string REMOVE = "remove";
    }
}
