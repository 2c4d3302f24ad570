/*
 * Expense for buying a land plot. Besides the base amount it holds the plot, a list of funding
 * sources and the legal basis, and each setter raises a change notification. The constructor gives
 * a new instance an empty plot and an empty list. ИсточникСредствДляПечати joins each source's
 * ToString, and Наименование combines the plot's name with its full address.
 */
using System.Dynamic;
using System.Linq;
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    public class РасходНаПриобретениеЗемельногоУчастка : Расход
    {
        /// <summary>
        /// Земельный участок.
        /// </summary>
        private ЗемельныйУчасток земельныйУчастокField;

        /// <summary>
        /// Источники средств.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ИсточникСредств> источникиСредствField;

        /// <summary>
        /// Основание приобретения.
        /// </summary>
        private string основаниеПриобретенияField;

        /// <summary>
        /// A separate auto-property with a fixed default that hides the inherited Категория. It
        /// raises no change notification, and code typed as Расход reads the base field instead.
        /// </summary>
        public string Категория { get; set; } = "Земельные участки";

        public override int InitialOrder => 100;

        /// <summary>
        /// Инициализирует пустой экземпляр класса <see cref="РасходНаПриобретениеЗемельногоУчастка"/>.
        /// </summary>
        public РасходНаПриобретениеЗемельногоУчастка()
        {
            // Both start non-null, so printing and binding on a new instance do not meet nulls. A
            // setter can still replace them with null.
            земельныйУчастокField = new ЗемельныйУчасток();
            источникиСредствField = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
        }

        public string ИсточникСредствДляПечати
        {
            get
            {
                // A null list gives null and an empty list gives an empty string. Blank source
                // texts are kept, so ["A", ""] gives "A, ".
                if (ИсточникиСредств == null)
                {
                    return null;
                }

                return string.Join(", ",
                    ИсточникиСредств.Select(i => i.ToString()).ToArray());
            }
        }

        public override string Наименование
        {
            get
            {
                // Returns "name (address)" only when the plot, its name and a non-empty full
                // address all exist. Otherwise it returns the plot's name alone, or null when
                // there is no plot. The name's length is not tested, so an empty name yields "
                // (address)".
                return
                    ЗемельныйУчасток is { } rp
                        ? rp.Наименование is { } name &&
                          rp.МестонахождениеИмущества?.ПолныйАдрес is { } addr &&
                          addr.Length > 0
                            ? name + " (" + addr + ")"
                            : ЗемельныйУчасток.Наименование
                        : ЗемельныйУчасток?.Наименование;
            }
        }

        /// <summary>
        /// Земельный участок.
        /// </summary>
        public ЗемельныйУчасток ЗемельныйУчасток
        {
            get => земельныйУчастокField;

            set
            {
                земельныйУчастокField = value;
                RaisePropertyChanged("ЗемельныйУчасток");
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
