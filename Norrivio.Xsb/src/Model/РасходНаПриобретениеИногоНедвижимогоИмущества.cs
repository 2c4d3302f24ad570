/*
 * Expense for buying other real estate. It holds the property, a list of funding sources and the
 * legal basis, and each setter raises a change notification. The constructor fills in an empty
 * list and an ИноеНедвижимоеИмущество object. The two printing members build texts from these: the
 * sources joined without blank entries, and the property's name with its address in brackets.
 */
using System.Dynamic;
using System.Linq;
using System.Xml.Serialization;
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.UtilsImport.Sys;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model
{
    public class РасходНаПриобретениеИногоНедвижимогоИмущества : Расход
    {
        /// <summary>
        /// Иное недвижимое имущество.
        /// </summary>
        private НедвижимоеИмущество иноеНедвижимоеИмуществоField;

        /// <summary>
        /// Источники средств.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ИсточникСредств> источникиСредствField;

        /// <summary>
        /// Основание приобретения.
        /// </summary>
        private string основаниеПриобретенияField;

        /// <summary>
        /// A separate auto-property with a fixed default that hides the inherited Категория and
        /// raises no notification.
        /// </summary>
        public string Категория { get; set; } = "Иное недвижимое имущество";

        public override int InitialOrder => 200;

        /// <summary>
        /// Инициализирует пустой экземпляр класса <see cref="РасходНаПриобретениеИногоНедвижимогоИмущества"/>.
        /// </summary>
        public РасходНаПриобретениеИногоНедвижимогоИмущества()
        {
            источникиСредствField = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
            // On a fresh object the field is null, so the setter runs and raises a change
            // notification during construction. The stored object is an ИноеНедвижимоеИмущество,
            // even though the property is typed НедвижимоеИмущество.
            if (ИноеНедвижимоеИмущество == null)
            {
                ИноеНедвижимоеИмущество = new ИноеНедвижимоеИмущество();
            }
        }

        /// <summary>
        /// A null list gives null through ?.. Entries whose text is empty or white space are
        /// dropped before joining, so ["A", " ", "B"] gives "A, B".
        /// </summary>
        public string ИсточникСредствДляПечати => ИсточникиСредств?
            .Select(i => i.ToString())
            .Where(x => !x.IsNullOrWhiteSpace())
            .Join(", ");

        public override string Наименование
        {
            get
            {
                // Both the name and the full address must be non-empty to produce "name
                // (address)". Otherwise the property's name is returned as is, even when empty,
                // and null is returned when there is no property.
                return
                    ИноеНедвижимоеИмущество is { } rp
                        ? rp.Наименование is { } name && name.Length > 0 &&
                          rp.МестонахождениеИмущества?.ПолныйАдрес is { } addr &&
                          addr.Length > 0
                            ? name + " (" + addr + ")"
                            : ИноеНедвижимоеИмущество.Наименование
                        : ИноеНедвижимоеИмущество?.Наименование;
            }
        }

        /// <summary>
        /// Иное недвижимое имущество.
        /// </summary>
        public НедвижимоеИмущество ИноеНедвижимоеИмущество
        {
            get => иноеНедвижимоеИмуществоField;

            set
            {
                иноеНедвижимоеИмуществоField = value;
                RaisePropertyChanged("ИноеНедвижимоеИмущество");
            }
        }

        /// <summary>
        /// Источники средств.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ИсточникСредств> ИсточникиСредств
        {
            get => источникиСредствField;

            set
            {
                источникиСредствField = value;
                RaisePropertyChanged("ИсточникиСредств");
            }
        }

        /// <summary>
        /// Основание приобретения.
        /// </summary>
        public string ОснованиеПриобретения
        {
            get => основаниеПриобретенияField;

            set
            {
                основаниеПриобретенияField = value;
                RaisePropertyChanged("ОснованиеПриобретения");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
