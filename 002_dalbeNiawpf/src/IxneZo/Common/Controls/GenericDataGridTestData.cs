/*
 * Builds a fixed list of 120 sample rows for a data grid. Each row's Display attributes set its
 * column order, and one attribute also sets a header name. GenerateTestDataForDataGrid fills the
 * rows in a loop, varying the values by whether the index divides by 2, 3 or 4.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public class GenericDataGridTestData
{
    public class TestDataForDataGrid
    {
        [Display(Order = 0)]
        public bool Pr { get; set; }

        [Display(Order = 1)]
        public string? Floorplan { get; set; }

        /// <summary>
        /// Name sets the display header to PLACeMeNT in place of the property name.
        /// </summary>
        [Display(Order = 2, Name = "PLACeMeNT")]
        public string? Placement { get; set; }
        
        [Display(Order = 3)]
        public string? LockingTarget { get; set; }
        
        [Display(Order = 4)]
        public string? LockCylinder { get; set; }
        
        [Display(Order = 5)]
        public string? SerialNumber { get; set; }

        [Display(Order = 6)]
        public string? ProgrammingStatus { get; set; }
        
        [Display(Order = 7)]
        public string? LockType { get; set; }

        [Display(Order = 9)]
        public bool Ti { get; set; }
    }

    public IEnumerable<TestDataForDataGrid> GenerateTestDataForDataGrid()
    {
        List<TestDataForDataGrid> list = new();
        // Indices run from 1 to 120 inclusive, so Placement ranges from A01 to A0120 and
        // SerialNumber from 1234561 to 123456120.
        int count = 120;
        for (int i = 1; i <= count; i++)
        {
            // For example, i = 12 gives Pr and Ti true, C5S.10 and S5, while i = 7 gives both
            // false, N502 and S50.
            TestDataForDataGrid data = new TestDataForDataGrid()
            {
                Placement = $"A0{i.ToString()}",
                Floorplan = $"Basement {i.ToString()}",
                LockingTarget = i % 2 == 0 ? $"A: Apartment {i.ToString()}" : $"B: Basement {1.ToString()}",
                LockCylinder = (i % 3 == 0) ? "C5S.10" : "N502",
                SerialNumber = $"123456{i.ToString()}",
                ProgrammingStatus = "Programmed",
                LockType = (i % 4 == 0) ? "S5" : "S50",
                Pr = (i % 2 == 0),
                Ti = (i % 3 == 0),
            };

            list.Add(data);
        }
        return list;
    }
}
