/*
 * Expense for acquiring digital currency: it holds the currency record, a list of funding sources
 * and a note, and derives printable text from them. Наименование forwards the currency's name and
 * is null when no currency is set. ОснованиеПриобретения formats the identifier and transaction
 * date, and ИсточникСредствДляПечати lists the sources. The item sorts with InitialOrder 600.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Расход на приобретение цифровой валюты
    /// </summary>
    public class РасходНаПриобретениеЦифровойВалюты : Расход
    {
        /// <summary>
        /// Backing field for ЦифроваяВалюта; it is filled in the constructor and can later be
        /// replaced, or set to null, through the setter.
        /// </summary>
        private ЦифроваяВалюта цифроваяВалютаField;

        private ObservableCollection<ИсточникСредств> источникиСредствField;

        /// <summary>
        /// Категория
        /// </summary>
        public string Категория { get; set; } = "Цифровая валюта";
        
        /// <inheritdoc />
        public override int InitialOrder => 600;
        
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="РасходНаПриобретениеЦифровойВалюты"/>.
        /// </summary>
        public РасходНаПриобретениеЦифровойВалюты()
        {
            // The sources list exists from construction, so items can be added directly; the
            // setter can still replace it with null, which ИсточникСредствДляПечати handles.
            this.источникиСредствField = new ObservableCollection<ИсточникСредств>();
            // The currency object is created eagerly so that ОснованиеПриобретения has data to print;
            // when null is assigned through the setter, that getter returns null.
            this.цифроваяВалютаField = new ЦифроваяВалюта();
        }

        /// <summary>
        /// Источник средств для печати
        /// </summary>
        public string ИсточникСредствДляПечати
        {
            get
            {
                // A null list gives an empty string; otherwise the ToString of each source is
                // joined with ", ", e.g. "A" and "B" give "A, B".
                if (this.ИсточникиСредств == null)
                {
                    return "";
                }
                IEnumerable<string> s = this.ИсточникиСредств.Select(i => i.ToString());
                return string.Join(", ", s.ToArray());
            }
        }

        /// <summary>
        /// Основание приобретения
        /// </summary>
        public string ОснованиеПриобретения
        {
            get
            {
                if (ЦифроваяВалюта == null)
                {
                    return null;
                }

                // Both a missing date and default(DateTime) count as no date. A null DateTime?
                // formats as empty text, so the line then reads "Дата транзакции: " with no value.
                DateTime? theDateTime = ЦифроваяВалюта.ДатаТранзакции != null
                    ? ЦифроваяВалюта.ДатаТранзакции != default(DateTime)
                        ? ЦифроваяВалюта.ДатаТранзакции
                        : default(DateTime?)
                    : default(DateTime?);

                // The identifier and the date each get a labelled entry, which is trimmed and
                // joined with ", ", giving "Идентификационный номер: N, Дата транзакции:
                // dd.MM.yyyy", where the dots are literal.
                var r = new string[]
                    {
                        "Идентификационный номер: " + ЦифроваяВалюта.ИдентификационныйНомер,
                        $"Дата транзакции: {theDateTime:dd.MM.yyyy}"
                    }
                    .Where(s => s.Trim().Length > 0)
                    .DefaultIfEmpty().Select(x => x.Trim()).ToList();

                return r.Any() ? r.Join(", ") : null;
            }
        }

        /// <summary>
        /// Примечание
        /// </summary>
        public string Примечание { get; set; }


        /// <inheritdoc />
        public override string Наименование => this.ЦифроваяВалюта?.Наименование;


        /// <summary>
        /// Информация о цифровой валюте
        /// </summary>
        public ЦифроваяВалюта ЦифроваяВалюта
        {
            // There is no lazy creation here: after null is assigned, both Наименование and
            // ОснованиеПриобретения return null.
            get => this.цифроваяВалютаField;
            set
            {
                this.цифроваяВалютаField = value;
                this.RaisePropertyChanged("ЦифроваяВалюта");
            }
        }

        /// <remarks/>
        public ObservableCollection<ИсточникСредств> ИсточникиСредств
        {
            get
            {
                return this.источникиСредствField;
            }
            set
            {
                this.источникиСредствField = value;
                this.RaisePropertyChanged("ИсточникиСредств");
            }
        }

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
