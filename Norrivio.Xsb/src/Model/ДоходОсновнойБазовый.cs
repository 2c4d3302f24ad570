/*
 * Abstract root of the main-income kinds. It sets ТипДохода to one fixed text for every subclass
 * and seals it, so no subclass can change it.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// XmlSerializer can write and read these subclasses through this base type only because they
    /// are listed here, so a new main-income kind needs its own entry.
    /// </summary>
    [XmlInclude(typeof(ДоходПоОсновномуМестуРаботы))]
    [XmlInclude(typeof(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях))]
    [XmlInclude(typeof(ДоходОтПедагогическойИНаучнойДеятельности))]
    [XmlInclude(typeof(ДоходОтИнойТворческойДеятельности))]
    [XmlInclude(typeof(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях))]
    [XmlInclude(typeof(ДоходИной))]
    public abstract class ДоходОсновнойБазовый : Доход
    {
        /// <summary>
        /// Тип дохода.
        /// </summary>
        public sealed override string ТипДохода => "Основной доход";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
