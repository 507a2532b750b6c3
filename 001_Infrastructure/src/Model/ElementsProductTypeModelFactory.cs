/*
 * Builds product integration and configuration models for a product type string.
 */
using System;
using JaldaTra.Domain.Projects.Generations;

namespace JaldaTra.Infrastructure.Model
{
    public class ElementsProductTypeModelFactory : IProductTypeModelFactory
    {
        public ProductIntegrationModel CreateProductIntegrationModel(string productType)
        {
            var model = new ProductIntegrationModel(productType);
            return model;
        }

        public ProductConfigurationModel CreateProductConfigurationModel(string productType)
        {
            // Only the exact, case-sensitive values "data" and "config" pass; integration models
            // take any product type without a check.
            if (string.IsNullOrWhiteSpace(productType) || !(productType == "data" || productType == "config"))
            {
                throw new ArgumentException($"{productType} cannot be null or white space and must be 'data' or 'config'");
            }

            var model = new ProductConfigurationModel(productType);
            return model;
        }
    }
}
