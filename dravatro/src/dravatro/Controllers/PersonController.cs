/*
 * Handles HTTP POSTs that add, update and remove entries of Program.package.Справки, the
 * process-wide package object. Each action takes the shared static lock and logs once before and
 * once after acquiring it, so waiting on the lock is visible in the log. Add and update parse the
 * JSON text in ClientData.Data into PersonUpdateTask nodes and apply them through
 * DravatroUtils.SetValueEx. Paths that stay unassigned after ClearListReturn are logged and
 * reported as code -1. Adding at index 0 first replaces the whole package and resets autosave
 * state. Exceptions are caught and turned into a response value instead of propagating.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace dravatro.Controllers
{
    /// <summary>
    /// Request body holding the raw JSON as one string. The empty default means a body without Data
    /// still reaches the Replace calls below instead of failing on null.
    /// </summary>
    public class ClientData
    {
        public string Data { get; set; } = "";
    }

    /// <summary>
    ///     Контроллер работы с персонами
    /// </summary>
    [ApiController]
    [Route(PersonRoute.BASE_URL)]
    public class PersonController : Controller
    {
        /// <summary>
        /// Shared by all controller instances so that add, update and remove on the single
        /// Program.package never interleave; the autosave takes it too.
        /// </summary>
        internal static readonly object PersonControllerLockObject = new object();
        private static bool lockRepeat = false;

        private readonly ILogger<PersonController> _logger;

        public PersonController(ILogger<PersonController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        [Route(PersonRoute.ADD)]
        public IActionResult PostAdd(int index, ClientData data)
        {
            // Turns a Пол value of -1 into null before parsing. Only this exact spelling, with no
            // space after the colon, is matched.
            data.Data = data.Data.Replace("\"Пол\":-1", "\"Пол\":null");

            var personStr = data.Data;

            Response response = new Response();

            _logger.LogInformation($"Post запрос {PersonRoute.BASE_URL}/{PersonRoute.ADD} index: {index}");
            _logger.LogInformation("person: " + personStr);

            lock (PersonControllerLockObject)
            {
                _logger.LogInformation($"Post запрос, старт {PersonRoute.BASE_URL}/{PersonRoute.ADD} index: {index}");
                try
                {
                    string d = personStr;

                    // Index 0 means the first entry of a new package. The current package and
                    // everything in it is discarded and replaced by an empty one with a fresh
                    // guid, and autosave is switched on again.
                    if (index == 0)
                    {
                        Program.package = new Пакет
                        {
                            Версия = Program.packageVersion,
                            Программа = Program.appVersion,
                            guid = Guid.NewGuid()
                        };

                        Norrivio.Xsb.Utils.Utils.ValidatePackageIds(Program.package);

                        DravatroUtils.reviewsPath = "";

                        _logger.LogInformation(
                            $"Создание нового пакета. Количество справок: {Program.package.Справки.Count}");

                        Program.startAutoSave = true;
                        Program.ResetSaveStatus();
                        
                        // Only for this first entry, the key ЛичныеДанные is renamed to
                        // ЛичныеДанныеЗаявителя in the raw text before parsing, so that person's
                        // data is read under the new name.
                        d = d.Replace("\"ЛичныеДанные\"", "\"ЛичныеДанныеЗаявителя\"");
                    }

                    int personsCount = Program.package.Справки.Count;

                    // Index may equal the current count (append) or be smaller. For example, with
                    // 2 entries, index 2 is accepted and index 3 is only logged, and the response
                    // goes back without any error code being set.
                    if (personsCount >= index)
                    {
                        dynamic person = JsonConvert.DeserializeObject(d);

                        PersonUpdateTask personTask = new PersonUpdateTask();

                        personTask.operation = OperationType.NEW;
                        personTask.path = $"Справки[{index}]";
                        personTask.value = person;
                        personTask.isPackagePath = true;

                        Node node = JsonUtils.GetNodeFromPersonUpdateTask(personTask);

                        List<string> setValueReturn = new List<string>();

                        // SetValueEx fills setValueReturn with entries it reports back. These are
                        // filtered by ClearListReturn, and whatever remains is treated as
                        // unassigned.
                        DravatroUtils.SetValueEx(node, Program.package, personTask.operation, ref setValueReturn, false);

                        Norrivio.Xsb.Utils.Utils.ValidatePersonGuid(Program.package.Справки[index], false);

                        setValueReturn = JsonUtils.ClearListReturn(setValueReturn);

                        if (setValueReturn.Count > 0)
                        {
                            response.code = -1;
                            string message = "Остались не присвоенные значения";
                            response.message = message + ". Смотри лог.";

                            _logger.LogError(
                                message + ":" + Environment.NewLine + string.Join(Environment.NewLine,
                                    setValueReturn.ToArray()));
                        }

                        // Ids, modification time and the unsaved flag are set only when the count
                        // grew by exactly one. Note that ValidatePersonGuid above already ran on
                        // Справки[index] either way.
                        if (Program.package.Справки.Count == personsCount + 1)
                        {
                            Norrivio.Xsb.Utils.Utils.FillEmptyNodeItemsId(Program.package.Справки[index],
                                Program.package);

                            Program.package.Справки[index].updateModificationDateTime();
                            Program.package.hasUnsavedDeclarations = true;

                            _logger.LogInformation(
                                $"Справка добавлена, индекс: {index}, количество: ({Program.package.Справки.Count})");
                        }
                    }
                    else
                    {
                        _logger.LogError(
                            $"!!!Ошибка добавления справки. количество ({Program.package.Справки.Count}) <= индекс ({index})");
                    }
                }
                catch (Exception e)
                {
                    // The exception's HResult becomes the response code, so the client still gets
                    // a normal JSON result rather than an error status.
                    response.code = e.HResult;
                    response.message = "Ошибка добавления справки";

                    _logger.LogError(e, response.message + ". data: " + data.Data);
                }
            }

            // The response is serialized to a string first and then passed to Json, so the client
            // receives a JSON string whose content is itself JSON.
            return Json(JsonConvert.SerializeObject(response));
        }

        [HttpPost]
        [Route(PersonRoute.UPDATE)]
        public IActionResult PostUpdate(ClientData data)
        {
            data.Data = data.Data.Replace("\"Пол\":-1", "\"Пол\":null");

            _logger.LogInformation($"Post запрос {PersonRoute.BASE_URL}/{PersonRoute.UPDATE}");
            _logger.LogInformation("data: " + data.Data);

            Response response = new Response();

            lock (PersonControllerLockObject)
            {
                _logger.LogInformation($"Post запрос, старт {PersonRoute.BASE_URL}/{PersonRoute.UPDATE}");

                try
                {
                    // Data must be a JSON array of tasks, applied one by one in array order. If a
                    // later task throws, the earlier ones stay applied to the package. A literal
                    // null array also ends in the catch below.
                    PersonUpdateTask[] taskData = JsonConvert.DeserializeObject<PersonUpdateTask[]>($"{data.Data}");

                    List<string> setValueReturn = new List<string>();

                    for (int i = 0; i < taskData.Length; i++)
                    {
                        Node node = JsonUtils.GetNodeFromPersonUpdateTask(taskData[i]);

                        // Each task gets its own list, and the lists are merged so the final check
                        // covers all tasks together.
                        List<string> ssetValueReturn = new List<string>();

                        DravatroUtils.SetValueEx(node, Program.package, taskData[i].operation, ref ssetValueReturn, false);
                        setValueReturn.AddRange(ssetValueReturn);
                    }

                    // The package is marked as having unsaved changes even when some values ended
                    // up unassigned.
                    Program.package.hasUnsavedDeclarations = true;

                    setValueReturn = JsonUtils.ClearListReturn(setValueReturn);

                    if (setValueReturn.Count > 0)
                    {
                        response.code = -1;
                        string message = "Остались не присвоенные значения";
                        response.message = message + ". Смотри лог.";

                        _logger.LogError(
                            message + ":" + Environment.NewLine + string.Join(Environment.NewLine,
                                setValueReturn.ToArray()));
                    }
                    else
                    {
                        _logger.LogInformation("Ok");
                    }
                }
                catch (Exception e)
                {
                    response.code = e.HResult;
                    response.message = "Ошибка обновления справки";

                    _logger.LogError(e, response.message + ". data: " + data.Data);
                }
            }

            return Json(JsonConvert.SerializeObject(response));
        }

        [HttpPost]
        [Route(PersonRoute.REMOVE)]
        public IActionResult PostRemove(int index)
        {
            _logger.LogInformation($"Post запрос {PersonRoute.BASE_URL}/{PersonRoute.REMOVE} index: {index}");

            bool ret = false;

            lock (PersonControllerLockObject)
            {
                _logger.LogInformation($"Post запрос, старт {PersonRoute.BASE_URL}/{PersonRoute.REMOVE} index: {index}");
                try
                {
                    // Only the upper bound is checked here. A negative index is passed on to
                    // RemoveAt, and any exception it throws is logged and reported as false.
                    if (Program.package.Справки.Count > index)
                    {
                        Program.package.Справки.RemoveAt(index);

                        // The log shows the entry as a 1-based number, so index 0 appears as
                        // справка 1.
                        _logger.LogInformation(
                            $"Справка удалена, справка: {index + 1}; количество: ({Program.package.Справки.Count})");

                        ret = true;
                    }
                    else
                    {
                        _logger.LogError(
                            $"!!!Ошибка удаления справки. количество справок ({Program.package.Справки.Count}) < справка ({index + 1})");
                    }
                }
                catch (Exception e)
                {
                    _logger.LogError(e, $"!!!Ошибка удаления справки. справка: {index + 1}");
                }
            }

            // Unlike add and update, this returns a bare boolean: true only if an entry was
            // removed.
            return Json(ret);
        }
    }
}
