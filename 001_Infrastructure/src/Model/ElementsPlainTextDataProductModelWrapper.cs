/*
 * Adds new transponders to a plain-text product model and saves them through that model. The
 * transponder list is created on first use. The company transponder counter starts at 1 when it is
 * null and is otherwise incremented, so each new transponder's Counter follows the last one. A
 * null transponder type becomes STD; any other value is converted by name into the plain-text
 * enum.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Projects.Configurations;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Projects.Generations;

namespace JaldaTra.Infrastructure.Model
{
    public class ElementsPlainTextDataProductModelWrapper : JaldaTra.Domain.Projects.Models.IPlainTextProductRepository
    {
        public ElementsPlainTextDataProductModelWrapper(ElementsNetModelFactory.ElementsPlainTextProductModel model)
        {
            ElementsPlainTextProductModel = model;
        }

        public ElementsNetModelFactory.ElementsPlainTextProductModel ElementsPlainTextProductModel { get; }

        public async Task AddNewTransponderAsync(AddingTransponderRequest newTransponderModel)
        {
            if (ElementsPlainTextProductModel.Transponders == null)
            {
                ElementsPlainTextProductModel.Transponders = new List<ElementsNetModel.PlainTextTransponderModel>();
            }

            // Example: a null counter gives the first transponder Counter 1, and a counter of 5
            // gives the next transponder 6.
            if (ElementsPlainTextProductModel.ElementsPlainTextContent.CompanyInfo.TransponderCounter == null)
            {
                ElementsPlainTextProductModel.ElementsPlainTextContent.CompanyInfo.TransponderCounter = 1;
            }
            else
            {
                ElementsPlainTextProductModel.ElementsPlainTextContent.CompanyInfo.TransponderCounter++;
            }

            var plainTextTransponder = new ElementsNetModel.PlainTextTransponderModel
            {
                TransponderElements = new ElementsNetModel.PlainTextTransponderElement
                {
                    GlobalId = Guid.NewGuid().ToString(),
                    Counter = ElementsPlainTextProductModel.ElementsPlainTextContent.CompanyInfo.TransponderCounter,
                    Name = newTransponderModel.Name,
                    SerialNumber = newTransponderModel.SerialNumber,
                    LongSerialNumber = newTransponderModel.LongSerialNumber,
                    EmblemAdvanced = newTransponderModel.EmblemAdvanced,
                    EmblemBusiness = newTransponderModel.EmblemBusiness,
                    EmblemBasic = newTransponderModel.EmblemBasic,
                    EmblemOther = newTransponderModel.EmblemOther,
                    TransponderType = newTransponderModel.TransponderType == null ? ElementsNetModel.TransponderType.STD : (ElementsNetModel.TransponderType)Enum.Parse(typeof(ElementsNetModel.TransponderType), newTransponderModel.TransponderType.ToString()),
                    Status = newTransponderModel.IsBattery ? ElementsNetModel.TransponderStatus.Battery : ElementsNetModel.TransponderStatus.Normal,
                    AccessParameters = new ElementsNetModel.PlainTextAccessParameter[]
                    {
                    }
                }
            };

            ElementsPlainTextProductModel.Transponders.Add(plainTextTransponder);

            // Saving is done by the plain-text model itself rather than by a separate files
            // manager.
            await ElementsPlainTextProductModel.SaveChangesAsync();
        }
    }
}
