using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Norrivio.Xsb.Utils;

#pragma warning disable 1591

namespace Norrivio.Xsb.Model
{
  

		/// <summary>
		/// Root list of reviews, written as its own XML document element with no namespace. Besides
		/// holding the list, it can produce a fingerprint of its serialized text.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
		public class Рецензии : IModelNode, INotifyPropertyChanged {
			public event PropertyChangedEventHandler PropertyChanged;
			protected void RaisePropertyChanged(string propertyName) {
				// The handler is copied to a local first. A subscriber removed on another thread
				// between the null check and the call then cannot turn the call into a
				// NullReferenceException.
				PropertyChangedEventHandler propertyChanged = PropertyChanged;
				if (propertyChanged != null) {
					propertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		
			private System.Collections.ObjectModel.ObservableCollection<Рецензия> списокField;
			
			/// <summary>
			/// Each Рецензия is written as an item element inside the Список array element. Items
			/// are declared non-nillable, so no xsi:nil markers are emitted for them.
			/// </summary>
			[System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
			public System.Collections.ObjectModel.ObservableCollection<Рецензия> Список {
				get {
					return this.списокField;
				}
				// Replacing the list raises PropertyChanged for Список, even when the same
				// instance is assigned again. Adding or removing items does not go through this
				// setter. Listeners that care about items must watch the collection's own
				// CollectionChanged event.
				set {
					this.списокField = value;
					// The string has to match the property name exactly, because listeners compare
					// it. A renamed property would stop notifying without any error.
					this.RaisePropertyChanged("Список");
				}
			}
			
			/// <summary>
			/// This is double dispatch. The call resolves to the Visit(Рецензии) overload because
			/// this has that static type here.
			/// </summary>
			public virtual TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
				return visitor.Visit(this, arg);
			}
			
			/// <summary>
			/// Starts with an empty list, never null, so the getter can be enumerated straight
			/// after construction. The setter still accepts null, and the visitor treats a null
			/// list as empty.
			/// </summary>
			public Рецензии() {
				this.Список = new System.Collections.ObjectModel.ObservableCollection<Рецензия>();
			}

			/// <summary>
			/// Fingerprint of the whole review list as serialized text, hashed with MD5 and
			/// returned as lowercase hex. MD5 always yields 16 bytes, so the result is always 32
			/// characters. For example, bytes 10 and 255 at the start give a string beginning
			/// "0aff". Lists that serialize to identical text get the same string, while any change
			/// to item order, a comment or the serialized form changes it. Stored fingerprints stay
			/// comparable only while serialization and encoding stay as they are.
			/// </summary>
			public string calcMd5String()
			{
				StringBuilder sBuilder = new StringBuilder();

				MD5 md5Hasher = MD5.Create();

				// Whatever the second argument selects in Serialize becomes part of the hashed
				// text. Changing it alters every fingerprint.
				String modelAsString = XsbUtils.Serialize(this, false);

				// Encoding.Unicode is UTF-16 little-endian. Hashing the same text as UTF-8 would
				// give a different result, so the encoding must not change if old and new
				// fingerprints are compared.
				byte[] data = md5Hasher.ComputeHash(Encoding.Unicode.GetBytes(modelAsString));

				for (int i = 0; i < data.Length; i++)
				{
					// "x2" pads each byte to two lowercase hex digits (10 becomes "0a"), which
					// keeps the output a fixed 32 characters.
					sBuilder.Append(data[i].ToString("x2"));
				}

				return sBuilder.ToString();
			}
		}

		
    /// <summary>
    /// Base visitor that walks the whole declaration tree depth-first and does nothing else. Every
    /// overload returns default(TResult) and discards what its children return. A subclass that
    /// needs a result has to collect it through arg or its own state. Each overload walks only its
    /// own node's children and never calls the overload for a base type. Overriding
    /// Visit(НедвижимоеИмущество), for example, does not change how Квартира or Гараж are walked.
    /// </summary>
    public abstract class ModelNodeVisitor<TArg, TResult> : IModelNodeVisitor<TArg, TResult>
    {

			/// <summary>
			/// Takes a non-generic IEnumerable so any collection property can be passed. A null
			/// collection is treated as empty. OfType keeps only IModelNode elements, so null
			/// entries and entries of other types are skipped without error.
			/// </summary>
			private TResult AcceptAll(IEnumerable items, TArg arg)
			{
				if (items != null) { foreach (IModelNode item in items.OfType<IModelNode>()) { AcceptSingle(item, arg); } }
				return default(TResult);
			}

			private TResult AcceptSingle(IModelNode item, TArg arg)
			{
				// A null child is skipped. Accept calls back into the Visit overload for the
				// child's runtime type, so a subclass's overrides apply to children as well. The
				// child's return value is dropped.
				if (item != null) item.Accept(this, arg);
				return default(TResult);
			}
			
			/// <summary>
			/// Посещение узла 'Пакет'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Пакет node, TArg arg)
			{

				// A package is walked through its certificates only. A null Справки list counts as
				// empty.
				AcceptAll(node.Справки, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Справка'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Справка node, TArg arg)
			{

				// Each section is visited first as its CollectionObj holder, then as its item
				// list. Visitors that depend on order see sections in this fixed sequence. The
				// title sheet comes after accounts and before vehicles, and securities come last.
				// A null holder or list is skipped, so a missing section never stops the walk.
				AcceptSingle(node.АкцииCollectionObj, arg);
				AcceptAll(node.Акции, arg);
				AcceptSingle(node.ДоходыCollectionObj, arg);
				AcceptAll(node.Доходы, arg);
				AcceptSingle(node.НедвижимостьCollectionObj, arg);
				AcceptAll(node.Недвижимость, arg);
				AcceptSingle(node.ПодаркиCollectionObj, arg);
				AcceptAll(node.Подарки, arg);
				AcceptSingle(node.ПользованиеCollectionObj, arg);
				AcceptAll(node.Пользование, arg);
				AcceptSingle(node.ПриложенияCollectionObj, arg);
				AcceptAll(node.Приложения, arg);
				AcceptSingle(node.РасходыCollectionObj, arg);
				AcceptAll(node.Расходы, arg);
				AcceptSingle(node.СрочныеОбязательстваCollectionObj, arg);
				AcceptAll(node.СрочныеОбязательства, arg);
				AcceptSingle(node.СчетаCollectionObj, arg);
				AcceptAll(node.Счета, arg);
				AcceptSingle(node.ТитульныйЛист, arg);
				AcceptSingle(node.ТранспортныеСредстваCollectionObj, arg);
				AcceptAll(node.ТранспортныеСредства, arg);
				AcceptSingle(node.ЦифровыеАктивыCollectionObj, arg);
				AcceptAll(node.ЦифровыеАктивы, arg);
				AcceptSingle(node.ЦифровыеУтилитарныеПраваCollectionObj, arg);
				AcceptAll(node.ЦифровыеУтилитарныеПрава, arg);
				AcceptSingle(node.ЦифроваяВалютаCollectionObj, arg);
				AcceptAll(node.ЦифроваяВалюта, arg);
				AcceptSingle(node.ЦенныеБумагиCollectionObj, arg);
				AcceptAll(node.ЦенныеБумаги, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'BaseModel'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(BaseModel node, TArg arg)
			{

				// Leaf: nothing below a node is walked when its Accept resolves to this overload.
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'EntityModel'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(EntityModel node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'КомментарийРецензии'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(КомментарийРецензии node, TArg arg)
			{

				// Comments are leaves; a review's walk ends at them.
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Рецензия'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Рецензия node, TArg arg)
			{

				// A review is walked through its comments only.
				AcceptAll(node.Комментарии, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЦеннаяБумага'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦеннаяБумага node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Счет'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Счет node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СрочноеОбязательство'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СрочноеОбязательство node, TArg arg)
			{

				// Only the address of a term obligation is walked; the address then continues into
				// its КЛАДР node.
				AcceptSingle(node.Адрес, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Адрес'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Адрес node, TArg arg)
			{

				AcceptSingle(node.Кладр, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'КЛАДР'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(КЛАДР node, TArg arg)
			{

				// Leaf; the walk from any address stops here.
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Расход'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Расход node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'РасходНаПриобретениеЦифровойВалюты'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(РасходНаПриобретениеЦифровойВалюты node, TArg arg)
			{

				// For digital currency and digital financial assets, the acquired asset is visited
				// before its funding sources. For securities and vehicles the order is reversed.
				// Visitors that rely on sibling order must allow for both.
				AcceptSingle(node.ЦифроваяВалюта, arg);
				AcceptAll(node.ИсточникиСредств, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЦифроваяВалюта'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦифроваяВалюта node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ИсточникСредств'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ИсточникСредств node, TArg arg)
			{

				// A funding source is walked into its Источник node only.
				AcceptSingle(node.Источник, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'РасходНаПриобретениеЦифровогоФинансовогоАктива'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива node, TArg arg)
			{
				AcceptSingle(node.ЦифровыеФинансовыеАктивы, arg);
				AcceptAll(node.ИсточникиСредств, arg);
				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'ЦифровыеФинансовыеАктивы'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦифровыеФинансовыеАктивы node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЦифровыеАктивы'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦифровыеАктивы node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЦифровыеПрава'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦифровыеПрава node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЦифровыеУтилитарныеПрава'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦифровыеУтилитарныеПрава node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЦифровыеИныеПрава'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЦифровыеИныеПрава node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'РасходНаПриобретениеЦенныхБумаг'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(РасходНаПриобретениеЦенныхБумаг node, TArg arg)
			{

				// Here sources are visited before the securities, the reverse of the land and
				// other real-estate expense walks.
				AcceptAll(node.ИсточникиСредств, arg);
				AcceptSingle(node.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'РасходНаПриобретениеТранспортногоСредства'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(РасходНаПриобретениеТранспортногоСредства node, TArg arg)
			{

				AcceptAll(node.ИсточникиСредств, arg);
				AcceptSingle(node.ТранспортноеСредство, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ТранспортноеСредство'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ТранспортноеСредство node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Имущество'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Имущество node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'НедвижимоеИмущество'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(НедвижимоеИмущество node, TArg arg)
			{

				// Every real-estate kind walks only its location. Each kind has its own copy of
				// this walk, so changing one does not affect the others.
				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Квартира'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Квартира node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ИноеНедвижимоеИмущество'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ИноеНедвижимоеИмущество node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЗемельныйУчасток'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЗемельныйУчасток node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЖилойДомИлиДача'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЖилойДомИлиДача node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЖилойДом'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЖилойДом node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДачныйДом'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДачныйДом node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Дача'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Дача node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Гараж'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Гараж node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'РасходНаПриобретениеИногоНедвижимогоИмущества'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(РасходНаПриобретениеИногоНедвижимогоИмущества node, TArg arg)
			{

				AcceptSingle(node.ИноеНедвижимоеИмущество, arg);
				AcceptAll(node.ИсточникиСредств, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'РасходНаПриобретениеЗемельногоУчастка'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(РасходНаПриобретениеЗемельногоУчастка node, TArg arg)
			{

				AcceptSingle(node.ЗемельныйУчасток, arg);
				AcceptAll(node.ИсточникиСредств, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Приложение'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Приложение node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Пользование'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Пользование node, TArg arg)
			{

				AcceptSingle(node.НедвижимоеИмущество, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Подарок'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Подарок node, TArg arg)
			{

				// The gift base node walks only the recipient. Each specific gift type below adds
				// the gifted asset after the recipient.
				AcceptSingle(node.ПриобретательИмущества, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СубъектПрава'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СубъектПрава node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЮридическоеЛицоСубъектДарения'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЮридическоеЛицоСубъектДарения node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЮридическоеЛицо'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЮридическоеЛицо node, TArg arg)
			{

				// A legal entity is walked through its legal address; a gift-giving legal entity
				// is a leaf and walks nothing.
				AcceptSingle(node.ЮридическийАдрес, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ФизическоеЛицоСубъектДарения'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ФизическоеЛицоСубъектДарения node, TArg arg)
			{

				AcceptSingle(node.АдресРегистрации, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ФизическоеЛицо'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ФизическоеЛицо node, TArg arg)
			{

				// A natural person is walked through its personal data only.
				AcceptSingle(node.ЛичныеДанные, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ЛичныеДанные'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ЛичныеДанные node, TArg arg)
			{

				// Identity document, then place of work, then registration. Any of them may be
				// null and is then skipped.
				AcceptSingle(node.ДокументУдостоверяющийЛичность, arg);
				AcceptSingle(node.МестоРаботы, arg);
				AcceptSingle(node.Регистрация, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Документ'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Документ node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СвидетельствоОРождении'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СвидетельствоОРождении node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Паспорт'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Паспорт node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ИностранныйДокумент'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ИностранныйДокумент node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДругойДокумент'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДругойДокумент node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'МестоРаботы'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(МестоРаботы node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'КредитнаяОрганизация'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(КредитнаяОрганизация node, TArg arg)
			{

				AcceptSingle(node.ЮридическийАдрес, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'КоммерческаяОрганизация'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(КоммерческаяОрганизация node, TArg arg)
			{

				AcceptSingle(node.ЮридическийАдрес, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокЦифровыеФинансовыеАктивы'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокЦифровыеФинансовыеАктивы node, TArg arg)
			{

				// Every specific gift type walks recipient first, then the asset. The order is the
				// same for all eight.
				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ЦифровыеФинансовыеАктивы, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокЦифровыеУтилитарныеПрава'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокЦифровыеУтилитарныеПрава node, TArg arg)
			{

				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ЦифровыеУтилитарныеПрава, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокЦифровыеИныеПрава'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокЦифровыеИныеПрава node, TArg arg)
			{

				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ЦифровыеИныеПрава, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокЦифроваяВалюта'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокЦифроваяВалюта node, TArg arg)
			{

				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ЦифроваяВалюта, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокЦенныеБумаги'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокЦенныеБумаги node, TArg arg)
			{

				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокТранспортноеСредство'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокТранспортноеСредство node, TArg arg)
			{

				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ТранспортноеСредство, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ПодарокИноеНедвижимоеИмущество'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокИноеНедвижимоеИмущество node, TArg arg)
			{
				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ИноеНедвижимоеИмущество, arg);
				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'ПодарокЗемельныйУчасток'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ПодарокЗемельныйУчасток node, TArg arg)
			{

				AcceptSingle(node.ПриобретательИмущества, arg);
				AcceptSingle(node.ЗемельныйУчасток, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'УчастиеВКоммерческихОрганизацияхИФондах'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(УчастиеВКоммерческихОрганизацияхИФондах node, TArg arg)
			{

				// Participation walks its commercial organization, which in turn walks its legal
				// address.
				AcceptSingle(node.КоммерческаяОрганизация, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ИсточникСредствБазовый'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ИсточникСредствБазовый node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Собственность'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Собственность node, TArg arg)
			{

				// The owned property first, then the list of other persons sharing it. A null list
				// counts as empty.
				AcceptSingle(node.Имущество, arg);
				AcceptAll(node.ИныеЛица, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ИнаяСобственность'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ИнаяСобственность node, TArg arg)
			{

				AcceptSingle(node.Имущество, arg);
				AcceptAll(node.ИныеЛица, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Доход'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Доход node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходОсновнойБазовый'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходОсновнойБазовый node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПоОсновномуМестуРаботы'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПоОсновномуМестуРаботы node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходОтПедагогическойИНаучнойДеятельности'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходОтПедагогическойИНаучнойДеятельности node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходОтИнойТворческойДеятельности'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходОтИнойТворческойДеятельности node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходИной'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходИной node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходИнойПрочее'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходИнойПрочее node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходИнойБазовый'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходИнойБазовый node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходСвязанныйСНедвижимостью'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходСвязанныйСНедвижимостью node, TArg arg)
			{
				// Each real-estate income type repeats this walk of location, then ownership. They
				// share no code, so a change of traversal has to be made in every one of them.
				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);
			}

			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтСдачиКвартирыВАренду'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтСдачиКвартирыВАренду node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиКвартиры'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиКвартиры node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиИногоНедвижимогоИмущества'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЗемельногоУчастка'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЗемельногоУчастка node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЖилогоДомаСУчастком'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЖилогоДома'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЖилогоДома node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиГаража'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиГаража node, TArg arg)
			{

				AcceptSingle(node.МестонахождениеИмущества, arg);
				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтФизическогоЛицаИной'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтФизическогоЛицаИной node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтСдачиТранспортногоСредстваВАренду'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду node, TArg arg)
			{

				// Vehicle rent and vehicle sale both walk the ownership before the vehicle.
				AcceptSingle(node.Собственность, arg);
				AcceptSingle(node.ТранспортноеСредство, arg);
				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтСдачиИмуществаВАренду'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтСдачиИмуществаВАренду node, TArg arg)
			{

				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав node,
				TArg arg)
			{

				// Digital asset and currency sale incomes are leaves; nothing below them is
				// walked.
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЦифровыхПрав'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровыхПрав node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЦифровойВалюты'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровойВалюты node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиЦенныхБумаг'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиЦенныхБумаг node, TArg arg)
			{

				// Securities sales and share sales walk the ownership and a legal address. Unlike
				// the real-estate incomes, they reach no property location.
				AcceptSingle(node.Собственность, arg);
				AcceptSingle(node.ЮридическийАдрес, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиТранспортногоСредства'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиТранспортногоСредства node, TArg arg)
			{

				AcceptSingle(node.Собственность, arg);
				AcceptSingle(node.ТранспортноеСредство, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиИногоИмущества'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиИногоИмущества node, TArg arg)
			{

				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиИмущества'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиИмущества node, TArg arg)
			{

				AcceptSingle(node.Собственность, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйОтПродажиДолиВУставномКапитале'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале node, TArg arg)
			{

				AcceptSingle(node.Собственность, arg);
				AcceptSingle(node.ЮридическийАдрес, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйВПорядкеНаследования'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйВПорядкеНаследования node, TArg arg)
			{

				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'ДоходПолученныйВПорядкеДарения'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(ДоходПолученныйВПорядкеДарения node, TArg arg)
			{

				// Inherited and gifted incomes are leaves here.
				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'SectionCollectionObjExtender'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(SectionCollectionObjExtender node, TArg arg)
			{

				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'BaseSection'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(BaseSection node, TArg arg)
			{

				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'СекцияТитульныйЛист'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СекцияТитульныйЛист node, TArg arg)
			{
				// Five children in a fixed order; null ones are skipped.
				AcceptSingle(node.КудаПодаётсяСправка, arg);
				AcceptSingle(node.ВСвязиСЧемПодаётсяСправка, arg);
				AcceptSingle(node.ЛичныеДанные, arg);
				AcceptSingle(node.ЛичныеДанныеЗаявителя, arg);
				AcceptSingle(node.ОтчётныеДаты, arg);
				return default(TResult);

			}

			/// <summary>
			/// Посещение узла 'СправкаДоходыCollectionObj'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СправкаДоходыCollectionObj node, TArg arg)
			{

				// Only the ДоходИной slot is walked here. The other incomes are reached through
				// the Доходы list of Справка, which is walked right after this holder.
				AcceptSingle(node.ДоходИной, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СправкаНедвижимостьCollectionObj'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СправкаНедвижимостьCollectionObj node, TArg arg)
			{

				AcceptSingle(node.ЗемельныйУчасток, arg);
				AcceptSingle(node.ЖилойДомИлиДача, arg);
				AcceptSingle(node.Квартира, arg);
				AcceptSingle(node.Гараж, arg);
				AcceptSingle(node.ИноеНедвижимоеИмущество, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СправкаПодаркиCollectionObj'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СправкаПодаркиCollectionObj node, TArg arg)
			{

				AcceptSingle(node.ПодарокЗемельныйУчасток, arg);
				AcceptSingle(node.ПодарокИноеНедвижимоеИмущество, arg);
				AcceptSingle(node.ПодарокТранспортноеСредство, arg);
				AcceptSingle(node.ПодарокЦенныеБумаги, arg);
				AcceptSingle(node.ПодарокЦифровыеФинансовыеАктивы, arg);
				AcceptSingle(node.ПодарокЦифровыеИныеПрава, arg);
				AcceptSingle(node.ПодарокЦифровыеУтилитарныеПрава, arg);
				AcceptSingle(node.ПодарокЦифроваяВалюта, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СправкаРасходыCollectionObj'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СправкаРасходыCollectionObj node, TArg arg)
			{

				// The six expense slots are visited in this order. The Расходы list of Справка is
				// walked separately, right after this holder.
				AcceptSingle(node.РасходНаПриобретениеЗемельногоУчастка, arg);
				AcceptSingle(node.РасходНаПриобретениеИногоНедвижимогоИмущества, arg);
				AcceptSingle(node.РасходНаПриобретениеТранспортногоСредства, arg);
				AcceptSingle(node.РасходНаПриобретениеЦенныхБумаг, arg);
				AcceptSingle(node.РасходНаПриобретениеЦифровогоФинансовогоАктива, arg);
				AcceptSingle(node.РасходНаПриобретениеЦифровойВалюты, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СправкаСчетаCollectionObj'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СправкаСчетаCollectionObj node, TArg arg)
			{

				// Leaf: the accounts holder carries only a flag. Accounts themselves are walked
				// through the Счета list of Справка.
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'СправкаТранспортныеСредстваCollectionObj'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(СправкаТранспортныеСредстваCollectionObj node, TArg arg)
			{

				// The seven slots are typed BaseModel, so which overload runs below each one
				// depends on the runtime type stored in it.
				AcceptSingle(node.ЛегковойАвтомобиль, arg);
				AcceptSingle(node.ГрузовойАвтомобиль, arg);
				AcceptSingle(node.МототранспортноеСредство, arg);
				AcceptSingle(node.СельскохозяйственнаяТехника, arg);
				AcceptSingle(node.ВодныйТранспорт, arg);
				AcceptSingle(node.ВоздушныйТранспорт, arg);
				AcceptSingle(node.ИноеТранспортноеСредство, arg);
				return default(TResult);

			}
						
			/// <summary>
			/// Посещение узла 'Рецензии'.
			/// </summary>
			/// <remarks>
			/// Чтобы изменить алгоритм обхода узлов модели, переопределите этот метод.
			/// </remarks>
			public virtual TResult Visit(Рецензии node, TArg arg)
			{

				// No other overload here leads to Рецензии. A review list is walked only when
				// Accept is called on it directly.
				AcceptAll(node.Список, arg);
				return default(TResult);

			}			
    }
}
