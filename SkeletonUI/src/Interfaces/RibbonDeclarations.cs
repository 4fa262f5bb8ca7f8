using Skeleton.Interfaces;

// Karta a skupina, do které RibbonInterface umisťuje svá tlačítka.
[assembly: RibbonTab("5B0C6E21-8F3A-4D5B-9C47-2E8A1F6D3B90", Header = "Správa systému")]
[assembly: RibbonGroup("7039A1AE-2D68-44B8-9D53-65B151372141", "5B0C6E21-8F3A-4D5B-9C47-2E8A1F6D3B90", Header = "Systém")]
