/*
 * Holds a single comment on a review, with its date, text and author; each setter stores the value
 * and raises PropertyChanged with the property's name. It implements IModelNode and
 * INotifyPropertyChanged itself rather than inheriting a base model.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Utils;

namespace Norrivio.Xsb.Model
{
	public class КомментарийРецензии: IModelNode, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copies the handler to a local, so an unsubscribe on another thread between the null
		/// check and the call cannot cause a null reference.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <remarks/>
		private System.DateTime датаКомментарияField;

		/// <remarks/>
		private string комментарийField;

		/// <remarks/>
		private string авторКомментарияField;

		/// <remarks/>
		public System.DateTime ДатаКомментария
		{
			get => датаКомментарияField;
			set
			{
				датаКомментарияField = value;
				RaisePropertyChanged("ДатаКомментария");
			}
		}

		/// <remarks/>
		public string Комментарий
		{
			get => комментарийField;
			set
			{
				комментарийField = value;
				RaisePropertyChanged("Комментарий");
			}
		}

		/// <remarks/>
		public string АвторКомментария
		{
			get => авторКомментарияField;
			set
			{
				авторКомментарияField = value;
				RaisePropertyChanged("АвторКомментария");
			}
		}

		/// <summary>
		/// Virtual, so a derived type can route visitors to its own overload.
		/// </summary>
		public virtual TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) => visitor.Visit(this, arg);

	}
}
