/*
 * Expense for buying a vehicle. It holds the vehicle, a list of funding sources and the legal
 * basis, and each setter raises a change notification. A new instance starts with an empty vehicle
 * and an empty list. Наименование prints the vehicle kind and name, and ИсточникСредствДляПечати
 * joins the sources' texts.
 */
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.UtilsImport.Sys;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model
{
    public class РасходНаПриобретениеТранспортногоСредства : Расход
    {
        /// <summary>
        /// Источники средств.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>? источникиСредствField;

        /// <summary>
        /// Основание приобретения.
        /// </summary>
        private string? основаниеПриобретенияField;

        /// <summary>
        /// Транспортное средство.
        /// </summary>
        private ТранспортноеСредство транспортноеСредствоField;

        /// <summary>
        /// An auto-property of its own with a fixed default, hiding the inherited Категория.
        /// </summary>
        public string Категория { get; set; } = "Транспортные средства";

        public override int InitialOrder => 300;

        /// <summary>
        /// Инициализирует пустой экземпляр класса <see cref="РасходНаПриобретениеТранспортногоСредства"/>.
        /// </summary>
        public РасходНаПриобретениеТранспортногоСредства()
        {
            транспортноеСредствоField = new ТранспортноеСредство();
            источникиСредствField = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
        }

        /// <summary>
        /// The ?. chain makes a null list give null. Otherwise the texts are joined by ", " and
        /// spaces and commas are trimmed from both ends only, so ["A", ""] gives "A" while ["A",
        /// "", "B"] keeps "A, , B".
        /// </summary>
        public string? ИсточникСредствДляПечати => ИсточникиСредств?
            .Select(i => i.ToString())
            .Join(", ").Trim(new[] {' ', ','});

        public override string Наименование
        {
            get
            {
                // ТранспортноеСредство is dereferenced without a check, so this getter needs it to
                // be non-null, as the constructor leaves it.
                var model = this.ТранспортноеСредство;
                var result = new StringBuilder();
                // The kind goes through FromCamleCaseToNormal and is followed by ":", then " name"
                // is added. With only a name the result starts with a space, for example " N", and
                // with neither it is empty.
                if (!model.ВидТранспортногоСредства.IsNullOrWhiteSpace())
                    result.Append($"{model.ВидТранспортногоСредства.FromCamleCaseToNormal()}:");
                if (!model.Наименование.IsNullOrWhiteSpace())
                    result.Append($" {model.Наименование}");
                return result.ToString();
            }
        }

        /// <summary>
        /// Источники средств.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>? ИсточникиСредств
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
        public string? ОснованиеПриобретения
        {
            get => основаниеПриобретенияField;

            set
            {
                основаниеПриобретенияField = value;
                RaisePropertyChanged("ОснованиеПриобретения");
            }
        }

        /// <summary>
        /// Транспортное средство.
        /// </summary>
        public ТранспортноеСредство ТранспортноеСредство
        {
            get => транспортноеСредствоField;

            set
            {
                транспортноеСредствоField = value;
                RaisePropertyChanged("ТранспортноеСредство");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
