/*
 * Models identity documents for XML serialization through an abstract base and two concrete kinds.
 * The base holds the document's issue data and the holder's name, birth date and sex; the concrete
 * kinds add a note and, for the foreign kind, a country. Each settable property stores its value
 * in the backing field and then raises a change notification with the property name. Each class
 * overrides Accept, so a visitor receives the concrete type. The computed properties build display
 * strings from the name parts.
 */
using System.Linq;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Документ, удостоверяющий личность
	/// </summary>
	[XmlInclude(typeof(СвидетельствоОРождении))]
	[XmlInclude(typeof(Паспорт))]
	[XmlInclude(typeof(ИностранныйДокумент))]
	[XmlInclude(typeof(ДругойДокумент))]
	public abstract class Документ : EntityModel, Contracts.IPersonInfo
	{
		private System.DateTime датаВыдачиField;

		private int документIdField;

		private string номерField;

		private string органВыдавшийДокументField;

		private string серияField;

		private string типField;

		private System.DateTime датаРожденияField;

		private string имяField;

		private string отчествоField;

		private bool отчествоОтсутствуетField;

		private Пол? полField;

		private string фамилияField;

		/// <summary>
		/// Each subclass builds its own one-line description of the document.
		/// </summary>
		public abstract string ИнформацияОДокументе { get; }
		
		/// <summary>
		/// Информация о человеке этого документа
		/// </summary>
		public virtual string ИнформацияОЧеловеке
		{
			get
			{
				// Only null parts are skipped; an empty string still adds a separator, and an
				// unset ДатаРождения prints as 0001-01-01.
				return (new[]
				{
					Фамилия,
					Имя,
					Отчество,
					ДатаРождения.ToString("yyyy-MM-dd")
				}).Where(x => x != null).Join(" ");
			}
		}

		/// <summary>
		/// Получить одну строку с полным ФИО без даты рождения
		/// </summary>
		public string ФИО
		{
			get
			{
				return (new[]
				{
					Фамилия,
					Имя,
					Отчество
				}).Where(x => x != null).Join(" ");
			}
		}

		/// <summary>
		/// Фамилия и инициалы. Преобразует "Петров Иван Иванович" в "Петров И.И.", даже если указанные элементы пусты или пробельны.
		/// </summary>
		public string ФамилияИнициалы
		{
			get
			{
				// With Фамилия " Петров ", Имя "Иван" and Отчество "Иванович", the result is
				// "Петров И. И." because each initial is preceded by a space; a blank Фамилия
				// therefore leaves a leading space.
				var result = new System.Text.StringBuilder();
				if (!Фамилия.IsNullOrWhiteSpace())
				{
					result.Append(Фамилия.Trim());
				}

				if (!Имя.IsNullOrWhiteSpace())
				{
					result.AppendFormat(" {0}.", Имя.Trim()[0]);
				}

				if (!Отчество.IsNullOrWhiteSpace())
				{
					result.AppendFormat(" {0}.", Отчество.Trim()[0]);
				}

				return result.ToString();
			}
		}

		/// <summary>
		/// DataType "date" makes XmlSerializer write only the date part, dropping the time.
		/// </summary>
		[XmlElement(DataType = "date")]
		public System.DateTime ДатаВыдачи
		{
			get
			{
				return датаВыдачиField;
			}
			set
			{
				датаВыдачиField = value;
				// The string must match the property name for change listeners to recognise it.
				RaisePropertyChanged("ДатаВыдачи");
			}
		}

		public int ДокументId
		{
			get
			{
				return документIdField;
			}
			set
			{
				документIdField = value;
				RaisePropertyChanged("ДокументId");
			}
		}
		
		public string Номер
		{
			get
			{
				return номерField;
			}
			set
			{
				номерField = value;
				RaisePropertyChanged("Номер");
			}
		}
		
		public string ОрганВыдавшийДокумент
		{
			get
			{
				return органВыдавшийДокументField;
			}
			set
			{
				органВыдавшийДокументField = value;
				RaisePropertyChanged("ОрганВыдавшийДокумент");
			}
		}
		
		public string Серия
		{
			get
			{
				return серияField;
			}
			set
			{
				серияField = value;
				RaisePropertyChanged("Серия");
			}
		}
		
		public string Тип
		{
			get
			{
				return типField;
			}
			set
			{
				типField = value;
				RaisePropertyChanged("Тип");
			}
		}

		[XmlElement(DataType = "date")]
		public System.DateTime ДатаРождения
		{
			get
			{
				return датаРожденияField;
			}
			set
			{
				датаРожденияField = value;
				RaisePropertyChanged("ДатаРождения");
			}
		}
		
		public string Имя
		{
			get
			{
				return имяField;
			}
			set
			{
				имяField = value;
				RaisePropertyChanged("Имя");
			}
		}
		
		public string Отчество
		{
			get
			{
				return отчествоField;
			}
			set
			{
				отчествоField = value;
				RaisePropertyChanged("Отчество");
			}
		}
		
		public bool ОтчествоОтсутствует
		{
			get
			{
				return отчествоОтсутствуетField;
			}
			set
			{
				отчествоОтсутствуетField = value;
				RaisePropertyChanged("ОтчествоОтсутствует");
			}
		}

		/// <summary>
		/// IsNullable makes a null Пол serialize as an element marked nil instead of being omitted.
		/// </summary>
		[XmlElement(IsNullable = true)]
		public Пол? Пол
		{
			get
			{
				return полField;
			}
			set
			{
				полField = value;
				RaisePropertyChanged("Пол");
			}
		}
		
		public string Фамилия
		{
			get
			{
				return фамилияField;
			}
			set
			{
				фамилияField = value;
				RaisePropertyChanged("Фамилия");
			}
		}

		/// <summary>
		/// Each subclass repeats this override, so the visitor overload for its own type is chosen
		/// at compile time.
		/// </summary>
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
		{
			return visitor.Visit(this, arg);
		}
	}

	/// <summary>
	/// Иностранный документ (паспорт, др.)
	/// </summary>
	public class ИностранныйДокумент : Документ
	{
		private string примечаниеField;

		private string странаField;

		public override string ИнформацияОДокументе
		{
			get
			{
				// ДатаВыдачи is formatted with the current culture's default format, which
				// includes the time.
				return $"Паспорт: {Серия}-{Номер}, выдан {ДатаВыдачи}, {ОрганВыдавшийДокумент}";
			}
		}
		public string Примечание {
			get {
						return this.примечаниеField;
					}
			set {
							this.примечаниеField = value;
							this.RaisePropertyChanged("Примечание");
						}
		}
		public string Страна {
			get {
					return this.странаField;
				}
			set {
						this.странаField = value;
						this.RaisePropertyChanged("Страна");
					}
		}

		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
		{
			return visitor.Visit(this, arg);
		}
	}

		
	/// <summary>
	/// Другой документ
	/// </summary>
	public class ДругойДокумент : Документ
	{
		/// <summary>
		/// Ключ документа.
		/// </summary>
		public string Key =>
			$"Другой документ {Серия ?? ""} {Номер ?? ""} {ДатаВыдачи:yyyy-MM-dd}";

		public override string ИнформацияОДокументе
		{
			get
			{
				// Unlike Key, which prints only yyyy-MM-dd, this text uses the default date format
				// with time.
				return $"Другой документ: {Серия}-{Номер}, выдан {ДатаВыдачи}, {ОрганВыдавшийДокумент}";
			}
		}

		private string примечаниеField;

		public string Примечание {
			get {
						return this.примечаниеField;
					}
			set {
							this.примечаниеField = value;
							this.RaisePropertyChanged("Примечание");
						}
		}

		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
		{
			return visitor.Visit(this, arg);
		}
	}
}
