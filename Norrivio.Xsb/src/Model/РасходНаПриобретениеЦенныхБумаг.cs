/*
 * Expense for buying securities or a share in a commercial organisation or fund. It holds that
 * item as a plain EntityModel, along with a list of funding sources and the legal basis, and each
 * setter raises a change notification. The constructor creates only the source list, so the item
 * stays null until set. Наименование picks the name by the item's runtime type.
 */
using System.Dynamic;
using System.Linq;
using System.Xml.Serialization;
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.UtilsImport.Sys;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model
{
    public class РасходНаПриобретениеЦенныхБумаг : Расход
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
        /// Ценные бумаги или участие в коммерческих организациях и фондах.
        /// </summary>
        private EntityModel? ценныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондахField;

        /// <summary>
        /// An auto-property of its own with a fixed default, hiding the inherited Категория.
        /// </summary>
        public string Категория { get; set; } = "Ценные бумаги";

        public override int InitialOrder => 400;

        /// <summary>
        /// Инициализирует пустой экземпляр класса <see cref="РасходНаПриобретениеЦенныхБумаг"/>.
        /// </summary>
        public РасходНаПриобретениеЦенныхБумаг()
        {
            // No default item is created here, unlike in the land, real-estate and vehicle
            // expenses, so Наименование must cope with null.
            источникиСредствField = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
        }

        /// <summary>
        /// Unlike the other expenses, a null list here gives an empty string through ??. Otherwise
        /// each source's text is joined with ", ", blanks included.
        /// </summary>
        public string? ИсточникСредствДляПечати =>
            ИсточникиСредств?
                .Select(i => i.ToString())
                .Join(", ") ?? string.Empty;

        public override string? Наименование
        {
            get
            {
                // ЦеннаяБумага and УчастиеВКоммерческихОрганизацияхИФондах give their own names. A
                // null item or any other type gives an empty string.
                return ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах switch
                {
                    ЦеннаяБумага c => c.Наименование,
                    УчастиеВКоммерческихОрганизацияхИФондах u => u.Наименование,
                    _ => string.Empty
                };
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
        /// Ценные бумаги или участие в коммерческих организациях и фондах.
        /// </summary>
        public EntityModel? ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах
        {
            // The property is typed EntityModel so it can hold either of the two item kinds
            // matched in Наименование.
            get => ценныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондахField;

            set
            {
                ценныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондахField = value;
                RaisePropertyChanged("ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
