/*
 * Serves the lookups behind a cascading address picker (regions, then raions, towns and streets),
 * builds and checks whole addresses, and resolves addresses by zip code or town. Every endpoint
 * hands its work to the shared static Program.AddressDB and returns the result as JSON. Most text
 * filters are lowercased before the lookup, and a narrower query is made by passing the code
 * picked at the level above. CompileAddress copies the request into the Адрес model, formats it
 * and checks it against the database.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Logging;
using AddressEngine;
using dravatro.Common;
using Norrivio.Xsb.Model;

namespace dravatro.Controllers
{
	[ApiController]
	[Route("/api/v1/address")]
	public class AddressAPIController : Controller
	{
		
		private readonly ILogger<AddressAPIController> _logger;

		public AddressAPIController(ILogger<AddressAPIController> logger)
		{
			_logger = logger;
			_logger.LogInformation("AddressAPIController connected to logger");
		}
		
		/// <summary>
		/// Получить список всех регионов
		/// </summary>
		[HttpGet, Route("regions/")]
		public IActionResult GetRegionsDefault()
		{
			// Passing "" gives the same result as GetRegions with an empty filter, so this route
			// lists every region.
			var rs = Program.AddressDB.GetDropdownListOfRegions("");
			return Json(rs);
		}
		
		[HttpGet, Route("regions/{nameFilter}")]
		public IActionResult GetRegions(string nameFilter)
		{
			
			var nameFilterInner = string.IsNullOrEmpty(nameFilter) ? "": nameFilter.ToLower();

			List<DropdownRegion> rs = Program.AddressDB.GetDropdownListOfRegions(nameFilterInner);
			_logger.LogInformation(rs.ToString());

			return Json(rs);
		}

		/// <summary>
		/// This route and the one below both go through GetRaionsGeneral; here the filter falls
		/// back to its default "".
		/// </summary>
		[HttpGet, Route("raions/{regionCode}/")]
		public IActionResult GetRaionsAll(long regionCode)
		{
			return GetRaionsGeneral(regionCode);
		}
		
		[HttpGet, Route("raions/{regionCode}/{nameFilter}")]
		public IActionResult GetRaions(long regionCode, string nameFilter)
		{
			return GetRaionsGeneral(regionCode, nameFilter);
		}

		IActionResult GetRaionsGeneral(long regionCode, string nameFilter = "")
		{

			var nameFilterInner = string.IsNullOrEmpty(nameFilter) ? "" : nameFilter.ToLower();
			_logger.LogInformation($"rc '{regionCode}' nf '{nameFilterInner}'");

			List<DropdownRaion> rs = Program.AddressDB.GetDropdownListOfRaions(regionCode, nameFilterInner);

			return Json(rs);
		}
		
		
		[HttpPost, Route("towns")]
		public IActionResult GetTownsByRegionRaionName([FromBody]TownParams townParams)
		{
			// A regionCode of 0 means the search spans all regions, so a filter of at least 4
			// characters is required: "Мос" (3) returns 400, "Моск" passes. Unlike the GET
			// lookups, this filter is passed on without being lowercased.
			if(townParams.regionCode == 0)
			{
				if(string.IsNullOrEmpty(townParams.nameFilter) || (townParams.nameFilter.Length < 4))
				return BadRequest();
			}
			List<DropdownTown> rs = Program.AddressDB.GetDropdownListOfTowns(townParams.regionCode, townParams.raionCode, townParams.nameFilter);
			return Json(rs);
		}
		
		/// <summary>
		/// The trailing "?" makes the filter segment optional, so /streets/5 also reaches this
		/// method with nameFilter null, which becomes "" below.
		/// </summary>
		[HttpGet, Route("streets/{townCode}/{nameFilter?}")]
		public IActionResult GetStreets(long townCode, string nameFilter)
		{

			var nameFilterInner = string.IsNullOrEmpty(nameFilter) ? "" : nameFilter.ToLower();
			_logger.LogInformation($"tc '{townCode}' nf '{nameFilterInner}'");

			List<DropdownStreet> rs = Program.AddressDB.GetDropdownListOfStreets(townCode, nameFilterInner);

			return Json(rs);
		}


		[HttpPost, Route("compileAddress")]
		public IActionResult CompileAddress([FromBody]АдресDTO address)
		{
			CompileAddressResponse r = new CompileAddressResponse();

			// The DTO is copied field by field into the Адрес model because MakeAddressText and
			// CheckAddressAgainstDB both take that model.
			Адрес addr = new Адрес
			{
				Страна = address.Страна,
				Индекс = address.Индекс,
				Регион = address.Регион,
				Район = address.Район,
				Город = address.Город,
				Улица = address.Улица,
				Дом = address.Дом,
				Корпус = address.Корпус,
				Строение = address.Строение,
				Квартира = address.Квартира,
				ДополнительнаяИнформация = address.ДополнительнаяИнформация
			};

			string s = Адрес.MakeAddressText(addr);

			_logger.LogInformation($"CompileAddress {s}");

			r.addressString = s;
			// The address is valid only if the database check and the country check both pass; &&
			// skips CheckCountry when the first is false. Any exception is reported as invalid
			// rather than as an error, and addressString is still returned.
			try
			{
				AddressValidation  av = new AddressValidation(Program.AddressDB);
				r.validКЛАДР = EntityModelAddress.CheckAddressAgainstDB(addr, Program.AddressDB, false) && av.CheckCountry(address.Страна);
			}
			catch
			{
				r.validКЛАДР = false;
			}

			return Json(r);
		}


		/// <summary>
		/// Get all addreses used in DRAVATRO for this time.
		/// </summary>
		[HttpGet, Route("getUsedAddresses")]
		public IActionResult GetSecondHandAddresses()
		{
			// The ! only silences the nullability check, so Program.package must be set before
			// this endpoint is called.
			List<AddressListView> list = EntityModelAddress.GetAllAddreses(Program.package!, Program.AddressDB);

			new AddressListChecker(_logger).checkCountries(list);

			var settings = new JsonSerializerSettings();
			settings.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver(); //!!!Without this - JSON serialize not working
			return Json(list, settings);
		}
		[HttpPost, Route("getDeprecationStatus")]
		public IActionResult GetDeprecationStatus([FromBody]AddressDictRefs addressDictRefs)
		{
			// Each level is sent both by name and by code, and the database's answer is returned
			// as it is.
			return Json(Program.AddressDB.GetDeprecationStatus(
				addressDictRefs.regionName,
				addressDictRefs.regionCode,
				addressDictRefs.raionName,
				addressDictRefs.raionCode,
				addressDictRefs.townName,
				addressDictRefs.townCode,
				addressDictRefs.streetName,
				addressDictRefs.streetCode));
		}

		[HttpGet, Route("resolveAddressByZipCode/{zipCode}/")]
		public IActionResult ResolveAddressByZipCode(string zipCode)
		{
			return Json(Program.AddressDB.ResolveAddressByZipCode(zipCode, _logger));
		}

		[HttpGet, Route("getRegionAndRaionByTown/{town}/")]
		public IActionResult GetRegionAndRaionByTown(long town)
		{
			return Json(Program.AddressDB.GetRegionAndRaionByTown(town, _logger));
		}
	}

	/// <summary>
	/// Body of POST /towns; a regionCode of 0 means no region is chosen.
	/// </summary>
	public class TownParams
	{
		public long regionCode { get; set; }

		public long raionCode { get; set; }

		public string? nameFilter { get; set; }
	}
}
