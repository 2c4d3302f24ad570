/*
 * Expense for acquiring digital financial assets: it holds the asset, a list of funding sources
 * and a record reference, and turns them into printable text. Наименование joins the asset's name
 * and operator description with ", " after replacing null with empty strings and dropping blank
 * ones. When both are blank, DefaultIfEmpty leaves a single null element for Join.
 * ОснованиеПриобретения and ИсточникСредствДляПечати are read-only views computed on each access,
 * and the item sorts with InitialOrder 500.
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
    /// Цифровые финансовые активы
    /// </summary>
    public class РасходНаПриобретениеЦифровогоФинансовогоАктива : Расход
    {
        /// <summary>
        /// Only read through the ЦифровыеФинансовыеАктивы property; null-conditional access in
        /// Наименование lets it stay unset.
        /// </summary>
        private ЦифровыеФинансовыеАктивы цифровыеФинансовыеАктивыField;

        /// <summary>
        /// Created in the constructor, but the public setter accepts null, which
        /// ИсточникСредствДляПечати tolerates.
        /// </summary>
        private ObservableCollection<ИсточникСредств> источникиСредствField;

        private string реквизиты_записиField;

        /// <summary>
        /// Категория
        /// </summary>
        public string Категория { get; set; } = "Цифровые финансовые активы";
        


        /// <inheritdoc />
        public override int InitialOrder => 500;
        

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="РасходНаПриобретениеЦифровогоФинансовогоАктива"/>.
        /// </summary>
        public РасходНаПриобретениеЦифровогоФинансовогоАктива()
        {
            // The list exists from construction, so callers can add sources without creating it
            // first.
            this.источникиСредствField = new ObservableCollection<ИсточникСредств>();
        }

        /// <summary>
        /// Источник средств для печати
        /// </summary>
        public string ИсточникСредствДляПечати
        {
            get
            {
                // A null list gives an empty string rather than an exception.
                if (this.ИсточникиСредств == null)
                {
                    return "";
                }

                // The ToString of each source is joined with ", ", e.g. two sources printing "A"
                // and "B" give "A, B"; an empty list gives an empty string.
                IEnumerable<string> s = this.ИсточникиСредств.Select(i => i.ToString());
                return string.Join(", ", s.ToArray());
            }
        }

        
        /// <summary>
        /// Примечание
        /// </summary>
        public string Примечание { get; set; }

        /// <summary>
        /// Основание приобретения
        /// </summary>
        public string ОснованиеПриобретения
        {
            get
            {
                // The label is always present, so a null Реквизиты_записи yields "Реквизиты
                // записи: " with nothing after it.
                var r =  $"Реквизиты записи: {this.Реквизиты_записи}";
                // The note is trimmed and added in parentheses only when it is non-blank, e.g.
                // record "12" and note " resale " give "Реквизиты записи: 12 (resale)".
                if (this.Примечание != null && this.Примечание.Trim().Length > 0)
                {
                    r += $" ({this.Примечание.Trim()})";
                }
                return r;
            }
        }

        /// <inheritdoc />
        public override string Наименование =>
            new string[]{this.ЦифровыеФинансовыеАктивы?.Наименование??"",this.ЦифровыеФинансовыеАктивы?.ОписаниеОператора??""}
                .Where(s => s.Trim().Length > 0)
                .DefaultIfEmpty()
                .ToList()
                .Join(", ");

        /// <summary>
        /// Информация о цифровых финансовых активах
        /// </summary>
        public ЦифровыеФинансовыеАктивы ЦифровыеФинансовыеАктивы
        {
            get
            {
                return this.цифровыеФинансовыеАктивыField;
            }
            set
            {
                this.цифровыеФинансовыеАктивыField = value;
                this.RaisePropertyChanged("ЦифровыеФинансовыеАктивы");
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

        /// <remarks/>
        public string Реквизиты_записи
        {
            get
            {
                return this.реквизиты_записиField;
            }
            set
            {
                this.реквизиты_записиField = value;
                this.RaisePropertyChanged("Реквизиты_записи");
            }
        }

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
