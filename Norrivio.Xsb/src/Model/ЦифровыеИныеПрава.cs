/*
 * Concrete kind of digital asset covering combined financial and other digital rights; it sets
 * only ВидАктива and its own visitor overload.
 */
namespace Norrivio.Xsb.Model {
    public class ЦифровыеИныеПрава : ЦифровыеАктивы{
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }

        public override string ВидАктива { get; } = 
            "Цифровые права, включающие одновременно цифровые финансовые активы и иные цифровые права";
    }
}
