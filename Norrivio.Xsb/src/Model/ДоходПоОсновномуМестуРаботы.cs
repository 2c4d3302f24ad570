/*
 * Main-income kind for the main place of work, with the lowest sort value shown, 100. Accept
 * routes visitors to the overload for this type.
 */
namespace Norrivio.Xsb.Model
{
    public class ДоходПоОсновномуМестуРаботы : ДоходОсновнойБазовый
    {
        public override int InitialOrder => 100;

        public override ВидыДоходов ВидДохода => ВидыДоходов.ДоходПоОсновномуМестуРаботы;

        public override string КатегорияДохода => "Доход по основному месту работы";

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
