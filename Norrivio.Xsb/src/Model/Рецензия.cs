/*
 * Holds a review record: dates, text, author, type, status, identifiers and a list of comments.
 * Each setter stores the value and raises PropertyChanged with the property's name. Like
 * КомментарийРецензии, it implements IModelNode and INotifyPropertyChanged directly and accepts
 * visitors through its own overload.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Utils;

namespace Norrivio.Xsb.Model
{
	public class Рецензия : IModelNode, INotifyPropertyChanged
	{
		/// <summary>
		/// New reviews start with type "Замечание" and status "Создано"; the fields are set
		/// directly, so no PropertyChanged is raised.
		/// </summary>
		public Рецензия()
		{
			типРецензииField = "Замечание";
			статусField = "Создано";
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <remarks/>
		private System.Guid справкаGuidField;

		/// <remarks/>
		private System.DateTime датаРецензииField;

		/// <remarks/>
		private System.DateTime датаПоследнегоИзмененияField;

		/// <remarks/>
		private string содержаниеField;

		/// <remarks/>
		private string авторField;

		/// <remarks/>
		private string типРецензииField;

		/// <remarks/>
		private string статусField;

		/// <remarks/>
		private string элементПакетаIdField;

		/// <remarks/>
		private System.Guid guidField;

		/// <summary>
		/// The constructor does not create this collection, so Комментарии stays null until
		/// something assigns it.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<КомментарийРецензии> комментарииField;

		/// <remarks/>
		public System.Guid СправкаGuid
		{
			get => справкаGuidField;
			set
			{
				справкаGuidField = value;
				RaisePropertyChanged("СправкаGuid");
			}
		}

		/// <remarks/>
		public System.DateTime ДатаРецензии
		{
			get => датаРецензииField;
			set
			{
				датаРецензииField = value;
				RaisePropertyChanged("ДатаРецензии");
			}
		}

		/// <remarks/>
		public System.DateTime ДатаПоследнегоИзменения
		{
			get => датаПоследнегоИзмененияField;
			set
			{
				датаПоследнегоИзмененияField = value;
				RaisePropertyChanged("ДатаПоследнегоИзменения");
			}
		}

		/// <remarks/>
		public string Содержание
		{
			get => содержаниеField;
			set
			{
				содержаниеField = value;
				RaisePropertyChanged("Содержание");
			}
		}

		/// <remarks/>
		public string Автор
		{
			get => авторField;
			set
			{
				авторField = value;
				RaisePropertyChanged("Автор");
			}
		}

		/// <remarks/>
		public string ТипРецензии
		{
			get => типРецензииField;
			set
			{
				типРецензииField = value;
				RaisePropertyChanged("ТипРецензии");
			}
		}

		/// <remarks/>
		public string Статус
		{
			get => статусField;
			set
			{
				статусField = value;
				RaisePropertyChanged("Статус");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
		public string ЭлементПакетаId
		{
			// IsNullable makes a null id serialize as an xsi:nil element rather than being left
			// out.
			get
			{
				return элементПакетаIdField;
			}
			set
			{
				элементПакетаIdField = value;
				RaisePropertyChanged("ЭлементПакетаId");
			}
		}

		/// <remarks/>
		public System.Guid guid
		{
			get => guidField;
			set
			{
				guidField = value;
				RaisePropertyChanged("guid");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("Комментарий", IsNullable = false)]
		public System.Collections.ObjectModel.ObservableCollection<КомментарийРецензии> Комментарии
		{
			// Each comment is written as a "Комментарий" item inside the array element; with
			// IsNullable false, null entries are not written as nil items.
			get => комментарииField;
			set
			{
				комментарииField = value;
				RaisePropertyChanged("Комментарии");
			}
		}

		public virtual TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) => visitor.Visit(this, arg);

		/// <summary>
		/// XmlIgnore keeps Check out of the XML, so it only lives in memory.
		/// </summary>
		[XmlIgnore]
		public bool Check { get; set; }
	}
}
