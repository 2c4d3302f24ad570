/*
 * Holds route path constants for the compare and package APIs, in abstract classes that carry only
 * const strings.
 */
namespace dravatro.Controllers
{
    /// <summary>
    /// Each constant repeats a route string from CompareController's attributes. That controller
    /// uses them only to build log messages, such as BASE_URL + "/" + SPRAVKA_CMP, which gives
    /// /api/v1/compare/spravka-cmp, so editing an attribute does not change these.
    /// </summary>
    public abstract class CompareRoute
    {
        public const string BASE_URL = "/api/v1/compare";
        public const string SPRAVKA_CMP = "spravka-cmp";
        public const string SPRAVKA_LOAD_CMP = "spravka-load-cmp";
        public const string LOAD_PACKAGE_PERSONS = "load-package-persons";
        public const string DISPOSE_COMPARE_PACKAGE = "dispose-compare-package";
        public const string LOAD_COMPARED_PERSONS = "load-compared-persons";
        public const string ANALYSE_PACKAGE = "analyse-package";
    }

    /// <summary>
    /// Segments join BASE_URL with a slash in the same way; for example, UPLOAD gives
    /// /api/v1/package/upload.
    /// </summary>
    public abstract class PackageRoute
    {
        public const string BASE_URL = "/api/v1/package";
        public const string UPLOAD = "upload";
        public const string SAVE_FILE = "save-file";
        public const string CHECK_MODIFIED = "check-modified";
        public const string UNION_PACKAGE = "union-package";
        public const string CHANGE_APPLICANT = "change-applicant";
        public const string CHANGE_APPLICANT_AVAILABLE = "change-applicant-available";
        public const string CHECK_FAILSAFE = "check-failsafe";
        public const string CLEAR_LAST_AUTOSAVE_FILE = "clear-last-autosave-file";
        public const string CHECK_VERSION = "check-version";
        /// <summary>
        /// Unlike the other constants, the name differs from its segment value get-next-id.
        /// </summary>
        public const string NEXT_ID = "get-next-id";
        public const string UPLOAD_REVIEWS = "upload-reviews";
        public const string SAVE_REVIEWS = "save-reviews";
        public const string CHECK_REVIEWS_VALID = "check-reviews-valid";
        public const string CHECK_REVIEWS_FILLED = "check-reviews-filled";
        public const string IMPORT = "import";
        public const string PACKAGE_FILE_PATH = "package-file-path";
        public const string PACKAGE_FILE_NAME = "package-file-name";
        public const string CHECK_INPUT_FILE = "check-input-file";
    }
}
