namespace Fenvovia.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс посредством средства, такого как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените ваш файл ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvovia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ведомство_Код_Наименование_Version.
        /// </summary>
        internal static string dictionaryName {
            get {
                return ResourceManager.GetString("dictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 421_УМВД России по Забайкальскому краю 4200_18.10.2018 4210_Министерство финансов РФ, Департамент казначейства по Забайкальскому краю 4200_18.10.2018 4210_УМВД России по Ставропольскому краю 4200_18.10.2018 1_ОМВД России по Кил [остаток=1363 chars].
        /// </summary>
        internal static string dictionaryValue {
            get {
                return ResourceManager.GetString("dictionaryValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [JsonObject(MemberSerialization.OptIn)]
        ///[DataContract]
        ///public class DictionaryStatItem
        ///{
        ///    public string Key { get; set; }
        ///    public int Counter { get; set; }
        ///
        ///    public static string ColumnName
        ///    {
        ///        get
        ///        {
        ///            return &quot;TBL_NAME&quot;;
        ///        }
        ///    }
        ///
        ///    public string Code { get; set; } = &quot;&quot;;
        ///
        ///    public DictionaryStatItem(string key, int counter = 1)
        ///    {
        ///        this.Key = key;
        ///        this.Counter = counter;
        ///    }
        ///
        ///    public int CompareTo(object obj)
        ///    {
        ///        if (obj == null)
        ///            re [остаток=3914 chars].
        /// </summary>
        internal static string versionizedDictionaryName {
            get {
                return ResourceManager.GetString("versionizedDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 4_Управление Министерства внутренних дел Российской Федерации по Приморскому краю 140730 1900_Управление внутренних дел Московской области 32 42_ ПАСПОРТНО-ВИЗОВЫЙ СТОЛ УМВД ПО РОСТОВСКОЙ ОБЛАСТИ 772_Управление по вопросам миграции МВД 940_Хабаровская таможня  77_Агентство по обеспечению деятельности мировых судей Архангельской области 940_УМВД России по Хабаровскому краю 77_Управление по вопросам миграции ГУ МВД России по Камчатскому краю 772_Управление МВД Рос [остаток=4638 chars].
        /// </summary>
        internal static string versionizedDictionaryValue {
            get {
                return ResourceManager.GetString("versionizedDictionaryValue", resourceCulture);
            }
        }
    }
}
