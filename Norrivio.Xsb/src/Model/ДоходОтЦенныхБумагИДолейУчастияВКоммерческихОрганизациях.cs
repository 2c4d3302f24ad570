/*
 * Main-income kind for securities and shares in commercial organisations, with sort value 500,
 * between deposits (400) and ДоходИной (600). Accept is overridden so the visitor's overload for
 * this type is chosen.
 */
namespace Norrivio.Xsb.Model
{
    public class ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях : ДоходОсновнойБазовый
    {
        public override int InitialOrder => 500;

        public override ВидыДоходов ВидДохода => ВидыДоходов.ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях;

        public override string КатегорияДохода => "Доход от ценных бумаг и долей участия в коммерческих организациях";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
