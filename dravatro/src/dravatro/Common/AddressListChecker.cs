using Norrivio.Xsb.Model;
namespace dravatro.Common
{
   public class AddressListChecker
   {
      private ILogger _logger;

      public AddressListChecker(ILogger logger)  
      {
         _logger = logger;
      }
      
      // Проверка списка адресов
      public void checkCountries(List<AddressListView> listOfAddresses)
      {
         // Получаем список стран из справочника
         var countries = Program.classifiersGlobalCache.GetValues("Страны").ToList();
         // Iterates over a copy while updating items through the original list; both hold the same
         // item references.
         List<AddressListView> adressListCopy = listOfAddresses.ToList();
         foreach (AddressListView addressListItem in adressListCopy.Where(addr => !addr.dbValid))
         {
            // Если страна не РФ и она есть в списке стран, проставляем атрибут "Страна валидна" = true.
            if (addressListItem.value.Страна != "Российская Федерация" && countries.Contains(addressListItem.value.Страна))
            {
               listOfAddresses.Find(item => item == addressListItem).dbValid = true;
            }
         }
      }

   }
}
