/*
 * Builds an XsbEntity tree through a fluent, stack-based API. BeginXsbObject and BeginXsbAttribute
 * push an entity under the current top, and the End methods pop it. Conditions pushed with If gate
 * the AddXsbAttribute overloads, which write a value as a child attribute entity once it is
 * converted to text. The writer keeps no root reference: after the outermost object is closed it
 * is available as LastEntity, and its GetXml produces the XML.
 */
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.UtilsImport.Sys;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Norrivio.Xsb.Internal
{
    internal class XsbWriter
    {
        /// <summary>
        /// With this provider a decimal keeps its own scale, e.g. 12.50m is written "12.50"; only
        /// the separator is forced to a dot.
        /// </summary>
        private readonly NumberFormatInfo _numberFormatInfo;
        private readonly Stack<XsbEntity> _stack = new Stack<XsbEntity>();
        /// <summary>
        /// Conditions pushed by If and popped by EndIf; all open conditions must hold for
        /// AddXsbAttribute to write.
        /// </summary>
        private readonly Stack<Func<bool>> _when = new Stack<Func<bool>>();

        public XsbWriter()
        {
            _numberFormatInfo = new NumberFormatInfo()
            {
                NumberDecimalDigits = 2,
                NumberDecimalSeparator = "."
            };
        }

        /// <summary>
        /// Текущий элемент
        /// </summary>
        public XsbEntity CurrentEntity
        {
            // Null when nothing is open.
            get { return _stack.Any() ? _stack.Peek() : null; }
        }

        /// <summary>
        /// Entity most recently popped by either End method; after the outermost EndXsbObject it is
        /// the root.
        /// </summary>
        public XsbEntity LastEntity { get; private set; }

        /// <summary>
        /// Добавляет аттрибут элементу. 
        /// </summary>
        /// <param name="name">Имя атрибута.</param>
        /// <param name="value">Значение.</param>
        /// <returns>Себя.</returns>
        public XsbWriter AddXmlAttribute(string name, string value, XsbOptions options = XsbOptions.None)
        {
            // Writes a plain XML attribute on the open entity, ignoring If conditions and options;
            // a repeated name fails on Add.
            CurrentEntity.ElementAttributes.Add(name, value);
            return this;
        }

        public XsbWriter AddXsbAttribute(string name, DateTime? value, XsbOptions options = XsbOptions.None)
        {
            // When any open If condition is false the attribute is skipped.
            if (!EnsureWhen()) return this;

            if (value != null)
            {
                // Begin followed at once by End makes a leaf attribute child that takes no further
                // children.
                BeginXsbAttribute(name, XsbConverter.ToString(value), options);
                EndXsbAttribute();
            }

            return this;
        }

        public XsbWriter AddXsbAttribute(string name, decimal? value, XsbOptions options = XsbOptions.None)
        {
            if (!EnsureWhen()) return this;

            if (value != null)
            {
                // Decimal text uses the writer's dot-separated format.
                BeginXsbAttribute(name, value.Value.ToString(_numberFormatInfo), options);
                EndXsbAttribute();
            }

            return this;
        }

        public XsbWriter AddXsbAttribute(string name, uint? value, XsbOptions options = XsbOptions.None)
        {
            if (!EnsureWhen()) return this;

            if (value != null)
                BeginXsbAttribute(name, value.ToString(), options).EndXsbAttribute();

            return this;
        }

        public XsbWriter AddXsbAttribute(string name, bool? value, XsbOptions options = XsbOptions.None)
        {
            if (!EnsureWhen()) return this;

            if (value != null)
            {
                // Booleans become "Да" or "Нет".
                BeginXsbAttribute(name, XsbConverter.ToString(value.Value), options);
                EndXsbAttribute();
            }

            return this;
        }

        public XsbWriter AddXsbAttribute(string name, Guid? value, XsbOptions options = XsbOptions.None)
        {
            if (!EnsureWhen()) return this;

            if (value != null)
            {
                // Guids are written in hyphenated "D" form.
                BeginXsbAttribute(name, XsbConverter.ToString(value.Value), options);
                EndXsbAttribute();
            }

            return this;
        }

        public XsbWriter AddXsbAttribute(string name, string value, XsbOptions options = XsbOptions.None)
        {
            if (!EnsureWhen()) return this;

            // Empty or whitespace strings are skipped entirely, not written blank.
            if (!value.IsNullOrWhiteSpace())
            {
                BeginXsbAttribute(name, value, options);
                EndXsbAttribute();
            }

            return this;
        }

        public XsbWriter AddXsbAttribute(string name, Enum value, XsbOptions options = XsbOptions.None)
        {
            if (!EnsureWhen()) return this;

            if (value != null)
            {
                // Enums are written as their member name, or as a number when the value has no
                // named member.
                BeginXsbAttribute(name, value.ToString(), options);
                EndXsbAttribute();
            }

            return this;
        }

        /// <summary>
        /// Adds a NameFirst element with a "Код" attribute as a child without pushing it, so no End
        /// call follows; If conditions are not checked, and only null skips it.
        /// </summary>
        public XsbWriter AddXsbField(string name, string code, string value)
        {
            if (value == null)
                return this;

            var parent = CurrentEntity;
            var entity = new XsbEntity()
            {
                Name = name,
                Value = value,
                XsbNamingType = XsbNamingTypes.NameFirst,
                XsbEntityType = XsbObjectTypes.XsbElement,
            };
            entity.ElementAttributes.Add("Код", code);
            parent.Items.Add(entity);
            return this;
        }

        /// <summary>
        /// Начинает аттрибут.
        /// </summary>
        /// <param name="name">Имя атрибута.</param>
        /// <returns>Себя.</returns>
        public XsbWriter BeginXsbAttribute(string name, string value = null, XsbOptions options = XsbOptions.None)
        {
            // A parent must be open; the new attribute is pushed, so entities added before
            // EndXsbAttribute nest inside it.
            var parent = CurrentEntity;
            var entity = new XsbEntity
            {
                Name = name,
                Value = value,
                XsbNamingType = XsbNamingTypes.AtributeFirst,
                XsbEntityType = XsbObjectTypes.XsbElement
            };

            // Options become "Печать"/"Хранение" attributes before the entity is attached.
            entity.SetOptions(options);
            parent.Items.Add(entity);
            _stack.Push(entity);
            return this;
        }

        /// <summary>
        /// Начинает элемент.
        /// </summary>
        /// <param name="name">Имя элемента.</param>
        /// <returns>Себя.</returns>
        public XsbWriter BeginXsbObject(string name)
        {
            // With nothing open the object becomes a root that is held only by the stack until it
            // is closed.
            var parent = _stack.Any() ? _stack.Peek() : null;
            var entity = new XsbEntity
            {
                Name = name, XsbNamingType = XsbNamingTypes.NameFirst, XsbEntityType = XsbObjectTypes.XsbObject
            };

            parent?.Items.Add(entity);
            _stack.Push(entity);
            return this;
        }

        /// <summary>
        /// Заканчивает конструкцию Xsb.If.
        /// </summary>
        /// <returns>Себя.</returns>
        public XsbWriter EndIf()
        {
            // Closes the most recent If; each If needs a matching EndIf.
            _when.Pop();
            return this;
        }

        /// <summary>
        /// Заканчивает атрибут.
        /// </summary>
        /// <returns>Себя.</returns>
        public XsbWriter EndXsbAttribute()
        {
            // Pops whatever is on top; it does not check that the top is an attribute.
            LastEntity = _stack.Pop();
            return this;
        }

        /// <summary>
        /// Заканчивает элемент.
        /// </summary>
        /// <returns>Себя.</returns>
        public XsbWriter EndXsbObject()
        {
            // Same pop as EndXsbAttribute; the two End methods are interchangeable.
            LastEntity = _stack.Pop();
            return this;
        }

        /// <summary>
        /// Выполняет любое действие.
        /// </summary>
        /// <returns>Себя.</returns>
        public XsbWriter Execute(Action action)
        {
            action();
            return this;
        }

        /// <summary>
        /// Определеяет наличие атрибута.
        /// </summary>
        /// <returns>Результат.</returns>
        public bool HasXsbAttribute(string name)
        {
            // Checks only direct children of the open entity, by exact name.
            return CurrentEntity.Items.Any(x => x.Name == name);
        }

        /// <summary>
        /// Начинает блок Xsb.If.
        /// </summary>
        /// <returns>Себя.</returns>
        public XsbWriter If(Func<bool> predicate)
        {
            // The predicate is evaluated lazily on each later AddXsbAttribute, not when it is
            // pushed.
            _when.Push(predicate);
            return this;
        }

        /// <summary>
        /// Задает значение для текущего элемента.
        /// </summary>
        /// <returns>Себя.</returns>
        public XsbWriter SetValue(string value)
        {
            // Empty values leave the current Value unchanged. GetXml writes this text only if the
            // entity has no children.
            if (!value.IsNullOrWhiteSpace()) CurrentEntity.Value = value;
            return this;
        }

        private bool EnsureWhen()
        {
            // True when no If is open.
            return _when.All(predicate => predicate());
        }
    }
}
